using System.Collections.Generic;

namespace Quametor.Unity
{
    /// <summary>
    /// This is the result type passed to QuametorDelegate&lt;T&gt;: an error text, parsed values,
    /// the raw reply and a cancelled flag.
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// Gets the error result from the SDK if any exists.
        /// </summary>
        /// <value>The error.</value>
        string Error { get; }


        /// <summary>
        /// Gets the results in the form of an IDictionary.
        /// </summary>
        /// <value>The result dictionary.</value>
        IDictionary<string, object> ResultDictionary { get; }

        /// <summary>
        /// Gets the raw result from the server if any exists.
        /// </summary>
        /// <value>The raw result.</value>
        string RawResult { get; }

        /// <summary>
        /// Gets a value indicating whether the user cancelled the operation.
        /// </summary>
        /// <value><c>true</c> if cancelled; otherwise, <c>false</c>.</value>
        bool Cancelled { get; }
    }
    /// <summary>
    /// Because this interface is internal, only this assembly sees CallbackId; outside code works
    /// with IResult alone.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        /// <summary>
        /// Gets the callback identifier.
        /// </summary>
        /// <value>The callback identifier.</value>
        string CallbackId { get; }
    }
}

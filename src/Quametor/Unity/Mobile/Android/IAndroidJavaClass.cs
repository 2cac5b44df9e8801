namespace Quametor.Unity.Mobile.Android
{
    /// <summary>
    /// 接口。
    /// </summary>
    internal interface IAndroidJavaClass
    {
        /// <summary>
        /// Calls the static method.
        /// </summary>
        /// <typeparam name="T">The type of return.</typeparam>
        /// <param name="methodName">Method name.</param>
        T CallStatic<T>(string methodName);

        /// <summary>
        /// Calls the static method.
        /// </summary>
        /// <param name="methodName">Method name.</param>
        /// <param name="args">Arguments.</param>
        void CallStatic(string methodName, params object[] args);
    }
}

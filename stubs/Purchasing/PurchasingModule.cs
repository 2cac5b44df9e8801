// Stand-in for Unity IAP's module layer (UnityEngine.Purchasing.Extension): the standard
// module that ConfigurationBuilder.Instance takes.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }
}

// Stand-in for Unity IAP's extension namespace (UnityEngine.Purchasing.Extension): the module type that
// ConfigurationBuilder takes.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

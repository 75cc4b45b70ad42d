// Stand-in for Unity IAP (UnityEngine.Purchasing), which no registry serves: the product that the
// store hands to MyPurchase.Fulfill after a paid purchase. There is no store here, and nothing buys
// or completes a purchase.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition = new ProductDefinition();
    }
}

using DraneTro.Async;

namespace DraneTro.Purchasing
{
    /// <summary>
    /// The platform's in-app purchase store; products are named by id.
    /// </summary>
    public interface IStore
    {
        /// <summary>
        /// Purchases made by this player.
        /// </summary>
        int purchasesCount { get; }

        /// <summary>
        /// Completes when the product is paid; fails with StoreException otherwise.
        /// </summary>
        Future BuyProduct(string productId);

        /// <summary>
        /// True if the player owns the product.
        /// </summary>
        bool HasProduct(string productId);

        /// <summary>
        /// The localized price, or null if the store does not know the product.
        /// </summary>
        string GetProductPrice(string productId);

        /// <summary>
        /// Gives back the number of purchases restored.
        /// </summary>
        Future<int> RestorePurchases();
    }
}

// Stand-in for the platform billing: it sells nothing, so a purchase fails and a restore finds nothing, unless a test calls Sell.
using System.Collections.Generic;
using DraneTro.Async;
using DraneTro.Purchasing;
using UnityEngine;

namespace Purchasing
{
    public class BillingStore : IStore
    {
        private readonly Dictionary<string, string> m_prices = new Dictionary<string, string>();
        private readonly HashSet<string> m_owned = new HashSet<string>();

        public int purchasesCount
        {
            get { return m_owned.Count; }
        }

        /// <summary>
        /// Only tests call this: the product becomes known at that price, and buying it is paid.
        /// </summary>
        public void Sell(string productId, string price)
        {
            m_prices[productId] = price;
        }

        public Future BuyProduct(string productId)
        {
            Debug.Log("[Billing] BuyProduct " + productId);
            if (!m_prices.ContainsKey(productId))
            {
                return Future.Error(new StoreException("Product " + productId + " is not paid"));
            }
            m_owned.Add(productId);
            return Future.Value();
        }

        public bool HasProduct(string productId)
        {
            return m_owned.Contains(productId);
        }

        public string GetProductPrice(string productId)
        {
            string price;
            return m_prices.TryGetValue(productId, out price) ? price : null;
        }

        public Future<int> RestorePurchases()
        {
            Debug.Log("[Billing] RestorePurchases");
            return Future.Value(m_owned.Count);
        }
    }
}

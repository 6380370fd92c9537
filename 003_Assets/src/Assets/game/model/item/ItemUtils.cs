/*
 * Converts rarities to and from lowercase keys, and lists every rarity in value order: Common,
 * Rare, Epic.
 */
using System;
using System.Collections.Generic;

namespace Assets.game.model.item
{
    public static class ItemUtils
    {
        public static readonly IEnumerable<ItemRarity> AllItemRarities = (ItemRarity[])Enum.GetValues(typeof(ItemRarity));

        /// <summary>
        /// "common", "rare", "epic": the config's and the views' names.
        /// </summary>
        public static string GetRarityKey(this ItemRarity rarity)
        {
            return rarity.ToString().ToLowerInvariant();
        }

        public static ItemRarity GetRarity(string key)
        {
            // Case is ignored, so "Epic" and "epic" both parse; a null or unknown key throws.
            return (ItemRarity)Enum.Parse(typeof(ItemRarity), key, true);
        }
    }
}

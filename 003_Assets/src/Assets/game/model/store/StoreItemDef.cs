namespace Assets.game.model.store
{
    /// <summary>
    /// A ticket pack: key is the store product id, amount the tickets it gives.
    /// </summary>
    public class StoreItemDef
    {
        public string key;
        public int amount;
    }
}

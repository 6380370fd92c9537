using Assets.game.model;
using Assets.game.model.store;
using DraneTro.Config;

namespace Assets.game.logic.storeRepo {
/// <summary>
/// Ticket packs sold for real money, from the config list "store", in shop order.
/// </summary>
public class StoreRepo {
	public StoreRepo(IConfig config) {
		items = JsonDefs.Read<StoreItemDef[]>(config.GetRawNode("store"));
	}

	public StoreItemDef[] items { get; private set; }
}
}

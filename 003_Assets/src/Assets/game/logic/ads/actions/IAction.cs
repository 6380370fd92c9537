namespace Assets.game.logic.ads.actions {
/// <summary>
/// One gate of an ad placement; the placement is open while every gate IsTrue.
/// </summary>
internal interface IAction {
	string name { get; }
	bool IsTrue(string caller);
	void OnUse();
	void OnView();
}
}

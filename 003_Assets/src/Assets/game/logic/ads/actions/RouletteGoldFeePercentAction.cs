/*
 * A stateless condition that passes only while the player's gold is below the current spin gold
 * fee yet above percent of that fee.
 */
using Assets.game.logic.ads.actions;
using Assets.game.logic.account;
using Assets.game.model.ads;
using DraneTro.Logging;
using DraneTro.Unity;
using System;

namespace Assets.game.logic.ads.actions {
internal class RouletteGoldFeePercentAction : IAction {
	private static readonly ILog m_log = LogManager.GetLogger("Ads");
	private readonly AdsActionDef m_def;
	private readonly IAccount m_account = Locator.Resolve<IAccount>();

	public RouletteGoldFeePercentAction(AdsActionDef def) {
		m_def = def;

		if (def.percent <= 0f) {
			throw new ArgumentOutOfRangeException("percent", def.percent + " at " + name);
		}
	}

	public string name {
		get { return m_def.name; }
	}

	public bool IsTrue(string caller) {
		int gold = m_account.gold.value;
		int fee = m_account.spinGoldFee.value;
		float maxGoldWeCanGet = (fee * m_def.percent);

		// Fee 100, percent 0.5: gold 60 passes, while 40 or 100 do not. A percent of 1 or more can
		// never pass.
		if (gold < fee && gold > maxGoldWeCanGet) {
			return true;
		}

		m_log.DebugFormat("{0} locked by {1} : {2} < {3}", caller, m_def.name, gold, maxGoldWeCanGet);
		return false;
	}

	public void OnUse() {}

	public void OnView() {}
}
}

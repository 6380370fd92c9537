/*
 * A roulette slot whose payout comes from its def: UpdateAmount stores either a fixed amount or a
 * share of the gold fee in the Amount holder, which anyone can read but only this assembly can
 * set.
 */
using Assets.game.model.roulette;
using DraneTro.Switchers.Probability;
using System;

namespace Assets.game.logic.roulette {
/// <summary>
/// One slot: an award type, a rarity key for items, an amount for gold and tickets.
/// </summary>
public class RouletteItem : IProbabilityItem {
	public class Amount {
		private int m_value;

		public int Get() => m_value;

		internal void Set(int value) {
			m_value = value;
		}
	}

	internal RouletteItemDef def { get; private set; }

	public RouletteItem(RouletteItemDef def) {
		this.def = def;
		UpdateAmount(0);
	}

	public string type => def.type;
	public string rarity => def.rarity;
	public Amount amount { get; } = new Amount();
	public float probability { get; internal set; }

	internal void UpdateAmount(int goldFee) {
		switch (def.amountType) {
			case "single": amount.Set((int)def.amount); break;
			// Treats def.amount as a fraction of the fee: 0.25 of a 120 fee gives 30, rounded by
			// Math.Round; until UpdateAmount is called with a fee, the constructor's 0 fee leaves
			// this at 0.
			case "fee_percent": amount.Set((int)Math.Round(def.amount * goldFee)); break;
			default: throw new ArgumentException("Unknown roulette amount type " + def.amountType);
		}
	}
}
}

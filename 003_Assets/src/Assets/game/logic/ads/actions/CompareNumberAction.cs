/*
 * A condition that compares a registered engine variable, minus an offset, against a configured
 * value using greater_or_equal, equal or less_or_equal. The offset starts at 0. When afterUse is
 * restart, both a use and a view set the offset to the variable's current value, so counting
 * starts again from there. A null variable or an unknown comparison throws at construction. An
 * unknown afterUse throws only on use or view, and an unregistered variable throws on the first
 * check.
 */
using Assets.game.model.ads;
using DraneTro.Logging;
using System;

namespace Assets.game.logic.ads.actions {
internal class CompareNumberAction : IAction {
	private static readonly ILog m_log = LogManager.GetLogger("Ads");
	private readonly AdsActionDef m_def;
	private readonly AdsEngine m_ads;
	private readonly IComp m_comp;
	private int m_offset;
	private int m_clampedValue;

	public CompareNumberAction(AdsActionDef def, AdsEngine ads) {
		m_def = def;
		m_ads = ads;

		if (def.variable == null) {
			throw new ArgumentNullException("variable", "null at " + name);
		}

		switch (def.comp) {
		case "greater_or_equal":
			m_comp = new GreaterOrEqual();
			break;
		case "equal":
			m_comp = new Equal();
			break;
		case "less_or_equal":
			m_comp = new LessOrEqual();
			break;
		default:
			throw new ArgumentOutOfRangeException("comp", def.comp + " at " + name);
		}
	}

	public string name {
		get { return m_def.name; }
	}

	public bool IsTrue(string caller) {
		// Example with game_losses, greater_or_equal, value 3: 5 losses and offset 0 give 5 >= 3,
		// which passes; after a restart use the offset is 5, so it passes again at 8 losses.
		m_clampedValue = GetValue() - m_offset;

		if (m_comp.IsTrue(m_clampedValue, m_def.value)) {
			return true;
		}

		// Stringify prints the relation that failed, such as 2 < 3 for greater_or_equal.
		m_log.DebugFormat("{0} locked by {1}: {2}", caller, m_def.name, m_comp.Stringify(m_clampedValue, m_def.value));
		return false;
	}

	public void OnUse() {
		// A null afterUse leaves the offset alone, so the condition keeps counting from its last
		// reset.
		if (m_def.afterUse == "restart") {
			m_offset = GetValue();

		} else if (m_def.afterUse != null) {
			throw new ArgumentOutOfRangeException("afterUse", m_def.afterUse + " at " + name);
		}
	}

	public void OnView() {
		if (m_def.afterUse == "restart") {
			m_offset = GetValue();

		} else if (m_def.afterUse != null) {
			throw new ArgumentOutOfRangeException("afterUse", m_def.afterUse + " at " + name);
		}
	}

	private int GetValue() {
		return m_ads.GetVariable(m_def.variable);
	}

	// ##########################################################################

	private class GreaterOrEqual : IComp {
		public GreaterOrEqual() {}

		public bool IsTrue(int a, int b) {
			return a >= b;
		}

		public string Stringify(int a, int b) {
			return a + " < " + b;
		}
	}

	private class Equal : IComp {
		public Equal() {}

		public bool IsTrue(int a, int b) {
			return a == b;
		}

		public string Stringify(int a, int b) {
			return a + " != " + b;
		}
	}

	private class LessOrEqual : IComp {
		public LessOrEqual() {}

		public bool IsTrue(int a, int b) {
			return a <= b;
		}

		public string Stringify(int a, int b) {
			return a + " > " + b;
		}
	}

	// ##########################################################################

	private interface IComp {
		bool IsTrue(int a, int b);
		string Stringify(int a, int b);
	}
}
}

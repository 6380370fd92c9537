/*
 * Evaluates ad placement rules by name. Callers register int-returning variables, and for each
 * placement key an array of actions built from AdsItemDef entries. A key passes only when every
 * action passes, so an empty array always passes. Use and view notifications go to every action of
 * the key. An unknown key throws ArgumentOutOfRangeException in each lookup.
 */
using Assets.game.logic.ads.actions;
using Assets.game.model.ads;
using DraneTro.Async;
using System;
using System.Collections.Generic;

namespace Assets.game.logic.ads {
internal class AdsEngine {
	private Dictionary<string, IAction[]> m_actions = new Dictionary<string, IAction[]>();
	private Dictionary<string, Func<int>> m_numberVariables = new Dictionary<string, Func<int>>();

	public AdsEngine() {}

	public void RegisterVariable(string name, Func<int> getter) {
		m_numberVariables.Add(name, getter);
	}

	public void OnActionsChecked(string key, float intervalSeconds, Action callback) {
		// Declared before it is assigned so the lambda can reschedule itself.
		var onTiimer = default(Action);

		// Polls the key every intervalSeconds until it passes, then invokes callback once and
		// stops rescheduling.
		onTiimer = () => {
			if (CheckActions(key)) {
				callback.Invoke();
			} else {
				Timer.Delayed(intervalSeconds, onTiimer);
			}
		};

		Timer.Run(onTiimer);
	}

	public void RegisterActions(string key, AdsItemDef def) {
		IAction[] actions = new IAction[def.actions.Length];

		for (int i = 0; i < actions.Length; i++) {
			actions[i] = CreateAction(def.actions[i]);
		}

		m_actions.Add(key, actions);
	}

	public int GetVariable(string name) {
		Func<int> getter;

		if (!m_numberVariables.TryGetValue(name, out getter)) {
			throw new ArgumentOutOfRangeException("name", "Variable name " + name + " not registered");
		}

		// Invoked on every call, so values are current; an unregistered name throws.
		return getter.Invoke();
	}

	public bool CheckActions(string name) {
		IAction[] actions;

		if (!m_actions.TryGetValue(name, out actions)) {
			throw new ArgumentOutOfRangeException("name", name);
		}

		foreach (var action in actions) {
			// Stops at the first failing action, so later actions are not evaluated and do not
			// log.
			if (!action.IsTrue(name)) {
				return false;
			}
		}

		return true;
	}

	public void UseActions(string name) {
		IAction[] actions;

		if (!m_actions.TryGetValue(name, out actions)) {
			throw new ArgumentOutOfRangeException("name", name);
		}

		foreach (var action in actions) {
			action.OnUse();
		}
	}

	public void ViewActions(string name) {
		IAction[] actions;

		if (!m_actions.TryGetValue(name, out actions)) {
			throw new ArgumentOutOfRangeException("name", name);
		}

		foreach (var action in actions) {
			action.OnView();
		}
	}

	// ##########################################################################

	private IAction CreateAction(AdsActionDef def) {
		switch (def.type) {
		case "compare":
			// Gets the engine so it can read registered variables by name.
			return new CompareNumberAction(def, this);
		case "interval_minutes":
			return new IntervalMinutesAction(def);
		case "roulette_gold_fee_percent":
			return new RouletteGoldFeePercentAction(def);
		default:
			throw new ArgumentOutOfRangeException("type", def.type);
		}
	}
}
}

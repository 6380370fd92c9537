/*
 * Settable holder of a nullable star rating atom together with the rate and cancel callbacks.
 */
using System;
using DraneTro.Async;
using Assets.game.model;

namespace Assets.game.views.rateUs {
	public class RateUsViewModel {
		public IMutableAtom<int?> stars { get; set; }
		public Action onRateUsClick { get; set; }
		public Action onCancel { get; set; }
	}
}

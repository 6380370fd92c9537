/*
 * Settable holder of the description and number atoms that QuestNextView reads.
 */
using DraneTro.Async;

namespace Assets.game.views.questNext {
	public class QuestNextViewModel {
		public IAtom<string> questDesc { get; set; }

		public IAtom<string> questNumber { get; set; }
	}
}

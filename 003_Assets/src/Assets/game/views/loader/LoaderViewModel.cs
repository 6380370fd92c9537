/*
 * Settable holder of the progress and message atoms that LoaderView reads.
 */
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.loader {
	public class LoaderViewModel {
		public IAtom<int> progress { get; set; }

		public IAtom<string> message { get; set; }
	}
}

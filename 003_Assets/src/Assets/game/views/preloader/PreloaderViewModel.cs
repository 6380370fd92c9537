/*
 * Model exposing only the progress atom that PreloaderView's slider follows each frame.
 */
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.preloader {
	public class PreloaderViewModel : IPreloaderViewModel {
		public IAtom<int> progress { get; set; }
	}
}

/*
 * Preloader model: a single bound integer progress.
 */
using DraneTro.Async;

namespace Assets.game.views.preloader {
	public interface IPreloaderViewModel {
		IAtom<int> progress { get; }
	}
}

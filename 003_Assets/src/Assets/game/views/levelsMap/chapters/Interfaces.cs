/*
 * Level-map chapters not yet open: a locked one with a header, level and star lock conditions, an
 * unlock flag and an unlock handler, and a coming-soon one with no members of its own.
 */
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.levelsMap.chapters {
	public interface ILMLockedChapter : IViewModel, IHasKey {
		ILMChapterHeader header { get; }

		ILMChapterLock completeLevels { get; }

		ILMChapterLock collectStars { get; }

		IAtom<bool> canUnlock { get; }

		void OnUnlockClick();
	}

	public interface ILMComingSoonChapter : IViewModel, IHasKey {
	}
}

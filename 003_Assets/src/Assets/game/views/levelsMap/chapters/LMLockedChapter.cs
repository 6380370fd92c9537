/*
 * Keyed model of a chapter that is not yet open. It bundles a header, two lock conditions for
 * levels and stars, an atom saying whether it can be unlocked, and an unlock callback, all taken
 * from the constructor.
 */
using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.levelsMap.chapters {
	public class LMLockedChapter : ViewModel, ILMLockedChapter, IHasKey {
		public ILMChapterHeader header { get; private set; }

		public ILMChapterLock completeLevels { get; private set; }

		public ILMChapterLock collectStars { get; private set; }

		public IAtom<bool> canUnlock { get; private set; }

		public Action onUnlockClick { get; private set; }
		
		public LMLockedChapter(Key key, ILMChapterHeader header, ILMChapterLock completeLevels, ILMChapterLock collectStars, IAtom<bool> canUnlock, Action onUnlockClick) : base(key) {
			this.header           = header;
			this.completeLevels   = completeLevels;
			this.collectStars     = collectStars;
			this.canUnlock        = canUnlock;
			this.onUnlockClick    = onUnlockClick;
		}

		/// <summary>
		/// Forwards to the stored callback through TryInvoke, so a view can bind to this method
		/// instead of to the Action itself.
		/// </summary>
		public void OnUnlockClick() {
			onUnlockClick.TryInvoke();
		}
	}
}

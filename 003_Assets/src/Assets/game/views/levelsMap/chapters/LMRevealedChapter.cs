/*
 * Keyed model of an open chapter, holding its header and the collection model of its levels
 * exactly as passed to the constructor.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap.chapters {
	public class LMRevealedChapter : ViewModel, ILMRevealedChapter, IHasKey {
		public ILMChapterHeader header { get; private set; }
		
		public ICollectionViewModel levels { get; private set; }

		public LMRevealedChapter(Key key, ILMChapterHeader header, ICollectionViewModel levels) : base(key) {
			this.header = header;
			this.levels = levels;
		}
	}
}

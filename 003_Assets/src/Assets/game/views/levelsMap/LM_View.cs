/*
 * Levels map screen. LevelMap wraps a collection model of chapters. On each render LM_View hands
 * that collection to its chapters list view, which it also exposes read-only through chaptersList.
 */
using DraneTro;
using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap {
	public interface ILevelMap : IViewModel {
		ICollectionViewModel chapters { get; }
	}

	public class LevelMap : ILevelMap {
		public ICollectionViewModel chapters { get; private set; }

		public LevelMap(ICollectionViewModel chapters) {
			this.chapters = chapters;
		}
	}

	public sealed class LM_View : UIAnimatedView<ILevelMap> {
		public LM_ChaptersListView m_chaptersListView;

		public LM_ChaptersListView chaptersList {
			get { return m_chaptersListView; }
		}
		
		protected override void Render() {
			base.Render();
			m_chaptersListView.model = model.chapters;
		}
	}
}

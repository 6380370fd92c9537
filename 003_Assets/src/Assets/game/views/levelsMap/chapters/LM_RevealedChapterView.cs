/*
 * Keyed view for an open chapter. It passes the header model to its header view and the levels
 * collection to its grid, and matches its own height to the grid.
 */
using DraneTro;
using DraneTro.Arch.View;
using UnityEngine;

namespace Assets.game.views.levelsMap.chapters {
	public interface ILMRevealedChapter : IViewModel, IHasKey {
		ILMChapterHeader header { get; }
		
		ICollectionViewModel levels { get; }
	}

	public sealed class LM_RevealedChapterView : KeyedUIView<ILMRevealedChapter> {
		public LM_ChapterHeaderView m_headerView;

		public LM_GridView          m_levelsGridView;
		
		/// <summary>
		/// Reports the grid's computed size for the model's levels as this item's size.
		/// </summary>
		public override Vector2 CalcSize(ILMRevealedChapter model) {
			return m_levelsGridView.CalcSize(model.levels);
		}

		protected override void Render() {
			base.Render();

			m_headerView.model     = model.header;
			m_levelsGridView.model = model.levels;
			
			// Only the height follows the grid. sizeDelta is copied, its y is changed and it is
			// written back, so the layout's width stays as it was.
			var size = rectTransform.sizeDelta;
			size.y = m_levelsGridView.CalcSize(model.levels).y;
			rectTransform.sizeDelta = size;
		}
	}
}

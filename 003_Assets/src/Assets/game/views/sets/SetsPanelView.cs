/*
 * Renders one collection panel in a keyed list. It shares its model with a nested three-item view
 * and sizes itself to that view's height.
 */
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.sets
{
	public class SetsPanelView : KeyedUIView<ISetsPanelViewModel>
	{
		[SerializeField]
		private ThreeItemSetView threeItemSetView;

		[SerializeField]
		private TMPro.TMP_Text collectionName;

		[SerializeField]
		private TMPro.TMP_Text revealedText;

		[SerializeField]
		private ImageSet imageSet;

		[SerializeField]
		private Image m_preview;

		protected override void Render()
		{
			base.Render();

			threeItemSetView.model = model;
			// The revealed atom chooses between the revealed and locked images.
			imageSet.SetImage((model.revealed.value) ? "revealed" : "locked");
			
			collectionName.text = model.title.value;
			revealedText.text = model.revealedTitle.value;

			m_preview.sprite = model.preview.value;

			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x,threeItemSetView.GetSizeVertical());
		}

		/// <summary>
		/// Ignores its argument and reports the current width and the nested view's current height.
		/// </summary>
		public override Vector2 CalcSize(ISetsPanelViewModel model)
		{
			return new Vector2(rectTransform.rect.size.x,threeItemSetView.GetSizeVertical());
		}
	}
}

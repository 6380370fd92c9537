/*
 * Shows one of three collection lists, chosen by the model's page number: 0 is knives, 1 is
 * characters and 2 is boxes. The header buttons only set the page. Render disables the selected
 * tab's button, shows only that tab's list and gives the other two lists a null model.
 */
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
	public class CollectionView : UIView<ICollection> {
		[Header("Header")]
		public Button m_knivesButton;
		public Button m_charactersButton;
		public Button m_boxesButton;

		[Header("Sub views")]
		public CollectionHorizontalItemsView m_knivesView;
		public CollectionHorizontalItemsView m_charactersView;
		public CollectionHorizontalItemsView m_boxesView;

		protected override void Awake()
		{
			base.Awake ();

			m_knivesButton.onClick.AddListener (() => {
				model.page = 0;
			});

			m_charactersButton.onClick.AddListener (() => {
				model.page = 1;
			});

			m_boxesButton.onClick.AddListener (() => {
				model.page = 2;
			});
		}

		protected override void Render()
		{
			base.Render ();

			var knivesSelcted = model.page == 0;

			var chractersSelected = model.page == 1;

			var boxesSelected = model.page == 2;

			// The selected tab's button is disabled. For example, page 1 leaves only the knives
			// and boxes buttons clickable. A page outside 0–2 enables all three buttons and hides
			// every list.
			m_knivesButton.interactable = !knivesSelcted;
			m_charactersButton.interactable = !chractersSelected;
			m_boxesButton.interactable = !boxesSelected;

			// A list keeps its cells when its model is cleared, so only the selected list is shown.
			m_knivesView.gameObject.SetActive(knivesSelcted);
			m_charactersView.gameObject.SetActive(chractersSelected);
			m_boxesView.gameObject.SetActive(boxesSelected);

			// All three list models are assigned inside one FirstRenderScope, which is disposed
			// after the last assignment.
			using (ViewContext.FirstRenderScope ()) {
				m_knivesView.model = knivesSelcted ? model.knives : null;
				m_charactersView.model = chractersSelected ? model.characters : null;
				m_boxesView.model = boxesSelected ? model.boxes : null;
			}
		}
	}
}

/*
 * Result screen. Render passes the backpack collection to a horizontal items view and writes the
 * rating and title. It activates the win roots and deactivates the lose roots when the model's
 * flag is true, and does the reverse when it is false. The OK button calls the model's callback.
 */
using Assets.game.views.collection;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Grids;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.pvpGameResult {
	internal class PvpGameResultView : UIAnimatedView<IPvpGameResult> {
		[SerializeField, NotNull]
		private CollectionHorizontalItemsView m_backpackView;
		
		[Header("Texts")]
		[SerializeField, NotNull]
		private TMP_Text m_ratingText;
		
		[SerializeField, NotNull]
		private TMP_Text m_titleText;

		[Header("Buttons")]
		[SerializeField, NotNull]
		private Button m_OkButton;

		[Header("Roots")]
		[SerializeField, NotNull]
		private GameObject[] m_winRoots;
		
		[SerializeField, NotNull]
		private GameObject[] m_loseRoots;
		
		protected override void Awake() {
			m_OkButton.onClick.AddListener(() => { model.onOk.TryInvoke(); });
		}

		protected override void Render() {
			base.Render();
			
			m_backpackView.model = model.backpack;
			
			var isWin = model.isWin.value;
			// Every root in both arrays is set on each render, so nothing from a previous result
			// stays visible.
			foreach (var root in m_winRoots) {
				root.SetActive(isWin);
			}

			foreach (var root in m_loseRoots) {
				root.SetActive(!isWin);
			}
			
			m_ratingText.text	= model.rating.value;
			m_titleText.text	= model.title.value;
		}
	}
}

/*
 * Shows the requirement text on each render and routes the close button to the model's OnClose.
 */
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine.UI;

namespace Assets.game.views.pvpLock {
	public class PvpLockView : UIAnimatedView<IPvpLock> {
		public TMP_Text m_requirementText;
		
		public Button m_closeButton;

		protected override void Awake() {
			base.Awake();
			m_closeButton.onClick.AddListener(() => {
				model.OnClose();
			});
		}

		protected override void Render() {
			base.Render();
			m_requirementText.text = model.requirement.value;
		}
	}
}

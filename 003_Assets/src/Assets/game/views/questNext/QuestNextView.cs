/*
 * Shows the next quest's description and number, copied from the model's two string atoms on every
 * render.
 */
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;

namespace Assets.game.views.questNext {
	public class QuestNextView : UIAnimatedView<QuestNextViewModel> {
		[NotNull]
		public TMP_Text m_questDesc;

		[NotNull]
		public TMP_Text m_questNumber;
		
		protected override void Render() {
			base.Render();
			m_questDesc.text = model.questDesc.value;
			m_questNumber.text = model.questNumber.value;
		}
	}
}

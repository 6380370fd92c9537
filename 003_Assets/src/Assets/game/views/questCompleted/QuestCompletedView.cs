/*
 * Quest completed popup. Render writes the quest title from the model. goldRootPosition exposes
 * the world position of the gold anchor transform. QuestCompletedViewModel holds the title atom.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.questCompleted {
	public class QuestCompletedView : UIAnimatedView<QuestCompletedViewModel> {
		[NotNull]
		public TMP_Text m_questTitle;

		[NotNull]
		public Transform m_goldRoot;

		public Vector3 goldRootPosition => m_goldRoot.position;
		
		protected override void Render() {
			base.Render();
			m_questTitle.text = model.questTitle.value;
		}
	}

	public class QuestCompletedViewModel {
		public IAtom<string> questTitle { get; set; }
	}
}

/*
 * Pvp mode choice view. Awake binds three buttons to the model's callbacks, which are looked up on
 * the model at click time. Render writes the user name and rating. All references are private
 * serialized fields assigned in the inspector.
 */
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.pvpChooseMode {
	public class PvpChooseModeView : UIAnimatedView<IPvpChooseMode> {
		[Header("Texts")]
		[SerializeField, NotNull]
		private TMP_Text m_userName;

		[SerializeField, NotNull]
		private TMP_Text m_ratingText;
		
		[Header("Buttons")]
		[SerializeField, NotNull]
		private Button m_editProfileButton;

		[SerializeField, NotNull]
		private Button m_raceButton;

		[SerializeField, NotNull]
		private Button m_deadraceButton;
		
		protected override void Awake() {
			m_editProfileButton.onClick.AddListener(() => { model.onEditProfile.TryInvoke(); });
			m_raceButton.onClick.AddListener(() => { model.onRace.TryInvoke(); });
			m_deadraceButton.onClick.AddListener(() => { model.onDeadRace.TryInvoke(); });
		}

		protected override void Render() {
			base.Render();

			m_userName.text = model.userName.value;
			m_ratingText.text = model.rating.value;
		}
	}
}

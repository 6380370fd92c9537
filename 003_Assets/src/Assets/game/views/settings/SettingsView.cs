/*
 * Settings panel view. Awake binds the buttons to model handlers once. Render copies the model's
 * texts, quest progress and skip-quest visibility into the widgets.
 */
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.settings
{
	public sealed class SettingsView : UIAnimatedView<ISettingsViewModel>
	{
		[Header("Texts")]
		public TMP_Text m_soundText = null!;
		public TMP_Text m_effectsText = null!;
		public TMP_Text m_langText = null!;
		public TMP_Text m_vkText = null!;
		public TMP_Text m_versionInfoText = null!;

		[Header("Buttons")]
		public Button m_soundButton = null!;
		public Button m_effectsButton = null!;
		public Button m_langButton = null!;
		public Button m_restoreButton = null!;
		public Button m_vkButton = null!;
		/// <summary>
		/// The authors, home and reset-account buttons are optional and may be left unassigned.
		/// </summary>
		public Button? m_authorsButton;
		public Button m_controlModeButton = null!;
		public Button? m_homeButton;
		public Button? m_resetAccountButton;

		[Header("Quest")]
		public TMP_Text m_questTitle = null!;
		public TMP_Text m_questText = null!;
		public TMP_Text m_questNumber = null!;
		public Slider m_questSlider = null!;
		public Button m_skipQuestButton = null!;

		protected override void Awake()
		{
			base.Awake();
			
			// Each lambda reads model when clicked, so the handlers follow whichever model is
			// current.
			m_soundButton.onClick.AddListener(() => model.OnSoundClick());
			m_effectsButton.onClick.AddListener(() => model.OnEffectsClick());
			m_langButton.onClick.AddListener(() => model.OnLangClick());
			m_restoreButton.onClick.AddListener(() => model.OnRestoreClick());
			m_vkButton.onClick.AddListener(() => model.OnVkClick());
			m_controlModeButton.onClick.AddListener(() => model.OnControlModeButton());

			// Unity's object truth check skips optional buttons that are unassigned or destroyed.
			if (m_authorsButton)
			{
				m_authorsButton.onClick.AddListener(() => model.OnAuthorsClick());
			}
			
			if (m_homeButton)
			{
				m_homeButton.onClick.AddListener(() => model.OnHomeClick());
			}

			if (m_resetAccountButton)
			{
				m_resetAccountButton.onClick.AddListener(() => model.OnResetClick());
			}
			
			m_skipQuestButton.onClick.AddListener(() => model.OnSkipQuestClick());
		}

		protected override void Render()
		{
			base.Render();

			// Text fields take the model's strings as they are; no formatting happens here.
			m_soundText.text = model.sound;
			m_effectsText.text = model.effects;
			m_langText.text = model.lang;
			m_versionInfoText.text = model.versionInfo;
			m_vkText.text = model.vk;

			m_questTitle.text = model.questTitle;
			m_questText.text = model.questText;
			m_questNumber.text = model.questNumber;
			// questProgress goes straight into the slider's value, so it is read against the
			// slider's min and max.
			m_questSlider.value = model.questProgress;
			
			// The skip button is shown only while questCanClose is true.
			m_skipQuestButton.gameObject.SetActive(model.questCanClose);
		}
	}
}

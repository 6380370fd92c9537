/*
 * Settings screen model: texts for the sound, effects, language, vk and version rows and the
 * current quest, quest progress as a float, and one handler per button. Its values are plain
 * properties, not IAtom.
 */
namespace Assets.game.views.settings
{
	public interface ISettingsViewModel
	{
		string sound { get; }
		string effects { get; }
		string lang { get; }
		string vk { get; }
		string versionInfo { get; }
		string questTitle { get; }
		string questText { get; }
		string questNumber { get; }
		float questProgress { get; }
		bool questCanClose { get; }
		void OnSoundClick();
		void OnEffectsClick();
		void OnLangClick();
		void OnRestoreClick();
		void OnVkClick();
		void OnControlModeButton();
		void OnAuthorsClick();
		void OnHomeClick();
		void OnResetClick();
		void OnSkipQuestClick();
	}
}

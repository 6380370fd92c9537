namespace Assets.game.scenes.settings {
    using Assets.game.logic.server;
    using Assets.game.scenes.commands;
    using Assets.game.scenes.helpers;
    using Assets.game.views.settings;
    using DraneTro.Async;
    using DraneTro.Audio;
    using DraneTro.Config;
    using DraneTro.Localization;
    using DraneTro.Purchasing;
    using DraneTro.Storage;
    using DraneTro.Unity;
    using DraneTro.Arch.View;
    using UnityEngine;

    /// <summary>
    /// Класс сцены настроек.
    /// </summary>
    class SettingsScene : SingleViewScene<SettingsView, ISettingsViewModel>, ISettingsViewModel {
        /// <summary>
        /// Выключены ли SFX.
        /// </summary>
        private bool isEffectsMuted {
            get {
                // Reads the audio mute state on each access; nothing is cached here.
                return Audio.isGroupMuted(Defines.AudioTags.EFFECTS);
            }
        }

        /// <summary>
        /// Выключен ли саундтрек.
        /// </summary>
        private bool isMusicMuted {
            get {
                return Audio.isGroupMuted(Defines.AudioTags.MUSIC);
            }
        }

        /// <summary>
        /// Текущий язык.
        /// </summary>
        public string lang {
            get {
                // The locale code is upper-cased to build the key, so locale "ru" looks up
                // "LANG_RU".
                return Localization.Localize("LANG_" + Localization.currentLocale.ToUpper());
            }
        }

        /// <summary>
        /// Текущий статус SFX.
        /// </summary>
        public string effects {
            get {
                return GetLocalizedOnOff(!isEffectsMuted);
            }
        }

        /// <summary>
        /// Текущий статус саундтрека.
        /// </summary>
        public string sound {
            get {
                return GetLocalizedOnOff(!isMusicMuted);
            }
        }

        /// <summary>
        /// Текущий статус ВКонтакте.
        /// </summary>
        public string vk {
            get {
                // Always reports the disconnected state; the Connected and Connecting branches of
                // the helper are never reached from here.
                return GetLocalizedConnected(SocialState.Disconnected);
            }
        }

        /// <summary>
        /// Текущая версия.
        /// </summary>
        public string versionInfo {
            get {
                return GetVersionInfo();
            }
        }

        /// <summary>
        /// Локализованное название текущего квеста.
        /// </summary>
        public string questTitle {
            get {
                return m_questHelper.GetQuestLocalizedTitle();
            }
        }

        /// <summary>
        /// Локализованное описание текущего квеста.
        /// </summary>
        public string questText {
            get {
                return m_questHelper.GetQuestLocalizedDescription();
            }
        }

        /// <summary>
        /// Локализованный прогресс квеста.
        /// </summary>
        public string questNumber {
            get {
                return m_questHelper.GetQuestLocalizedProgress();
            }
        }

        /// <summary>
        /// Значение прогресса квеста от 0 до 1.
        /// </summary>
        public float questProgress {
            get {
                return m_questHelper.GetQuestProgress01();
            }
        }


        /// <summary>
        /// Может ли закрыться текущий квест.
        /// </summary>
        public bool questCanClose {
            get {
                return m_questHelper.CanClose();
            }
        }

        #region STATE
        /// <summary>
        /// These fields are resolved from the locator when the scene is constructed, so the
        /// services must be registered before the scene is created.
        /// </summary>
        IConfig m_config = Locator.Resolve<IConfig>();
        IStorage m_storage = Locator.Resolve<IStorage>();
        /// <summary>
        /// A second storage instance under the local-storage name; account reset clears both this
        /// one and the default storage.
        /// </summary>
        IStorage m_localStorage = Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage);
        IServer m_server = Locator.Resolve<IServer>();
        IStore m_store = Locator.Resolve<IStore>();
        readonly QuestHelper m_questHelper = new QuestHelper();
        #endregion

        /// <summary>
        /// Создает экземпляр класса SettingScene.
        /// </summary>
        public SettingsScene() {
            SetHeader(new HeaderState {
                back = true,
                ticket = false,
                gold = false,
                settings = false,
                footer = false
            });
            // The view is created with this scene as its view model, so the bound properties above
            // must be usable at this point.
            CreateView(Defines.UI.Settings, this);
            // Unsubscribed in OnDrop; without that, a dropped scene would keep receiving audio
            // events.
            Audio.groupMutedChanged += Audio_groupMutedChanged;
        }

        protected override void OnDrop() {
            base.OnDrop();
            Audio.groupMutedChanged -= Audio_groupMutedChanged;
        }

        #region VIEWMODEL_LOGIC
        private void Audio_groupMutedChanged(string arg1, bool arg2) {
            // The handler ignores which group changed. The mute flags are no atoms, so the view's
            // model is forced and both on/off labels render again after any mute change.
            Atom.ForceUpdate(() => view.model);
        }
        #endregion

        private string GetVersionInfo() {
            // With Application.version 1.2, build 45 and config version 7, this gives "v.1.2
            // (45/7)".
            return string.Format("v.{0} ({1}/{2})", Application.version, m_config.build, m_config.version);
        }

        #region button_handlers

        /// <summary>
        /// Обработать клик по кнопке выбора типа управления.
        /// </summary>
        void ISettingsViewModel.OnControlModeButton() {
            router.OpenChooseGameControl();
        }

        /// <summary>
        /// Обработать клик по кнопке ВКонтакте.
        /// </summary>
        void ISettingsViewModel.OnVkClick() {
        }

        /// <summary>
        /// Обработать клик по кнопке сброса аккаунта.
        /// </summary>
        void ISettingsViewModel.OnResetClick() {
            var title = Localization.Localize("RESETACCOUNT_TITLE");
            var msg = Localization.Localize("RESETACCOUNT_DESC");
            var btn0 = Localization.Localize("RESETACCOUNT_OK");
            var btn1 = Localization.Localize("RESETACCOUNT_NO");

            // Only the positive button wipes data; any other choice leaves the account untouched.
            router.Alert(title, msg, true, btn0, btn1).Then(button => {
                if (button == AlertButton.Positive) {
                    // Each storage is cleared and then saved before the app quits, so the empty
                    // state persists.
                    m_storage.DeleteAll();
                    m_storage.Save();
                    m_localStorage.DeleteAll();
                    m_localStorage.Save();
                    // The app quits instead of reloading, so the next launch starts from empty
                    // storage.
                    Application.Quit();
                }
            });
        }

        /// <summary>
        /// Обработать клик по кнопке титров.
        /// </summary>
        void ISettingsViewModel.OnAuthorsClick() {
            router.OpenAuthors();
        }

        /// <summary>
        /// Обработать клик по кнопке саундтрека.
        /// </summary>
        void ISettingsViewModel.OnSoundClick() {
            Audio.SetGroupMuted(Defines.AudioTags.MUSIC, !isMusicMuted);
        }

        /// <summary>
        /// Обработать клик по кнопке SFX.
        /// </summary>
        void ISettingsViewModel.OnEffectsClick() {
            Audio.SetGroupMuted(Defines.AudioTags.EFFECTS, !isEffectsMuted);
        }

        /// <summary>
        /// Обработать клик по кнопке возобновления покупок.
        /// </summary>
        void ISettingsViewModel.OnRestoreClick() {

            // The alert shows the number of restored purchases, including zero. A StoreException
            // is swallowed, so a failed restore shows no message.
            m_store.RestorePurchases().Then(restoredCount => {
                var title = Localization.Localize("RESTOREPURCHASES_TITLE");
                var msg = Localization.Localize("RESTOREPURCHASES_DESC", "num", restoredCount);
                var btn0 = Localization.Localize("RESTOREPURCHASES_OK");
                return router.Alert(title, msg, true, btn0);
            }).Catch<StoreException>(ex => {
            });
        }

        /// <summary>
        /// Обработать клик по кнопке смены языка.
        /// </summary>
        void ISettingsViewModel.OnLangClick() {
            // Toggles between only "ru" and "en"; any other current locale switches to "ru".
            Localization.SetLocale(Localization.currentLocale == "ru" ? "en" : "ru");
            // Opening settings again rebuilds the screen so its texts use the new locale.
            router.RouteBack(this);
            router.OpenSettings();
        }

        /// <summary>
        /// Обработать клик по кнопке домой.
        /// </summary>
        void ISettingsViewModel.OnHomeClick() {
            // не реализовано
            throw new System.NotSupportedException();
        }

        #endregion

        #region helpers

        /// <summary>
        /// Получить статус нажатой кнопки (вкл/выкл).
        /// </summary>
        private static string GetLocalizedOnOff(bool on) {
            return Localization.Localize(on ? "SETTINGS_ON" : "SETTINGS_OFF");
        }

        /// <summary>
        /// Получить статус подключения ВКонтакте.
        /// </summary>
        private static string GetLocalizedConnected(SocialState state) {
            switch (state) {
                case SocialState.Connected:
                    return Localization.Localize("SETTINGS_CONNECTED");
                case SocialState.Connecting:
                    return Localization.Localize("SETTINGS_CONNECTING");
                default:
                    return Localization.Localize("SETTINGS_DISCONNECTED");
            }
        }
        #endregion
        #region helper_classes
        /// <summary>
        /// Статус подключения соцсети.
        /// </summary>
        enum SocialState {
            /// <summary>
            /// Отключено от соцсети.
            /// </summary>
            Disconnected,
            /// <summary>
            /// Подключение к соцсети.
            /// </summary>
            Connecting,
            /// <summary>
            /// Подключено к соцсети.
            /// </summary>
            Connected
        }
        #endregion

        public void OnSkipQuestClick() {
            // Passes true to SetTryBuyCompletion before executing the quest completion command.
            new CompleteQuestCommand(router).SetTryBuyCompletion(true).Execute();
        }
    }
}

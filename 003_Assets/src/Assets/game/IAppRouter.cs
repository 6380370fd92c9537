/*
 * The scene and dialog navigation that scenes reach through Locator. Some openings return a Future
 * for the caller to chain on, while others return nothing. Dialogs that produce an answer return a
 * typed Future: an AlertButton, the entered string, or an int?.
 */
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game
{
    /// <summary>
    /// Navigation between the app's scenes, and the dialogs shown over them.
    /// </summary>
    public interface IAppRouter
    {
        Future OpenHome();
        Future OpenLevelsMap();
        Future OpenWeekBonus();
        Future OpenStarterpack();
        Future OpenPvpChooseMode();
        Future OpenPlayground(SingleGameBundle bundle);
        Future OpenPvpPlayground(PvpGameBundle bundle);
        Future OpenPvpGame(PvpGameBundle bundle);
        void OpenPvpGameResult(PvpGameResultBundle bundle);
        void OpenGameResult(GameResultBundle bundle);
        void OpenLevelInfo(LevelInfoBundle bundle);
        void OpenPvpLock();
        void OpenSettings();
        void OpenAuthors();
        Future ShowQuestCompleted();
        Future ShowQuestNext();
        Future OpenChooseGameControl();
        /// <summary>
        /// Unless overlay is passed as false, the grab dialog is opened with overlay set to true.
        /// </summary>
        Future OpenGrab(string title, AwardDef awardDef, bool overlay = true);
        Future<int?> OpenRateUs();
        /// <summary>
        /// Positive and negative button labels are optional and default to null; alertMode defaults
        /// to Default.
        /// </summary>
        Future<AlertButton> Alert(string title, string message, bool cancellable, string positive = null,
            string negative = null, AlertMode alertMode = AlertMode.Default);
        Future<string> InputAlert(string title, string message, string subMessage, string input,
            string positive = null, string negative = null);
        /// <summary>
        /// AppSceneBase.OnBack calls this with the scene itself when the scene handles Back.
        /// </summary>
        bool RouteBack(IAppScene scene);
    }
}

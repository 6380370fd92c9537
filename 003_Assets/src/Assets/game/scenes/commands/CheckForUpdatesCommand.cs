/*
 * Compares the server build number with the local one. When the server's is higher, it shows an
 * update alert; choosing the positive button opens the update link. Either answer then quits the
 * application and returns Future.Infitite, so nothing chained after this command continues. If the
 * builds are equal, or the local one is higher, the future completes at once.
 */
using DraneTro.Async;
using DraneTro.Config;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.commands {

    internal sealed class CheckForUpdatesCommand {

        private readonly IConfig m_config = Locator.Resolve<IConfig>();
        private readonly IAppRouter m_router;
        private readonly string m_updateLink;
        private readonly int m_build;

        public CheckForUpdatesCommand(IAppRouter router, int build, string updateLink) {
            m_router = router;
            m_updateLink = updateLink;
            m_build = build;
        }

        public Future Execute(int serverBuild) {
            return Future.Value()
                .Then(
                    () => {
                        // For example, server 120 against local 118 shows the alert, while 118
                        // against 118 does not.
                        if(serverBuild > m_build) {
                            var updateTitle = Localization.Localize("GAMEUPDATE_POPUP_TITLE");
                            var updateDescription = Localization.Localize("GAMEUPDATE_POPUP_DESC");
                            var okTitle = Localization.Localize("GAMEUPDATE_POPUP_OK");
                            var noTitle = Localization.Localize("GAMEUPDATE_POPUP_NO");
                            return m_router.Alert(updateTitle, updateDescription, false, okTitle, noTitle)
                                .Then(
                                    button => {
                                        if(button == AlertButton.Positive) {
                                            Application.OpenURL(m_updateLink);
                                        }
                                    })
                                .Then(() => {
                                    Application.Quit();
                                    return Future.Infitite();
                                });
                        }
                        return Future.Value();
                    });
        }
    }
}

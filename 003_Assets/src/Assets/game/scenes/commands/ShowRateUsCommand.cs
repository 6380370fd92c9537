/*
 * Opens the rate-us dialog through the router given to the constructor and reacts to its result. A
 * null star value counts as a cancel, which is logged and reported to RateUs. Any rating is
 * logged, but only a five-star rating marks the app as rated and opens the store URL from
 * AppSettings.
 */
using UnityEngine;
using DraneTro.Async;
using DraneTro.Unity;
using analytics = Assets.game.logic.analytics;


namespace Assets.game.scenes.commands {
  internal class ShowRateUsCommand {

    readonly IAppRouter m_router;
    readonly AppSettings m_appSettings = Locator.Resolve<AppSettings>();
    readonly logic.rateUs.RateUs m_rateUs = Locator.Resolve<logic.rateUs.RateUs>();
    readonly analytics.IAnalytics m_analuytics = Locator.Resolve<analytics.IAnalytics>();

    public ShowRateUsCommand(IAppRouter router) {
      m_router = router;
    }

    public Future Execute() {
      return Future.Run(() => {
        return m_router.OpenRateUs().Then(stars => {
          if (stars.HasValue) {
            m_analuytics.RateUsSetRate(stars.Value);
            // Ratings from one to four are only logged; RateUs is not told and no store page
            // opens.
            if (stars.Value == 5) {
              m_rateUs.OnRateUs();
              Application.OpenURL(m_appSettings.storeUrl);
            }
          }
          else {
            m_analuytics.RateUsCancelled();
            m_rateUs.OnRateUsCancel();
          }
        });
      });
    }

  }
}

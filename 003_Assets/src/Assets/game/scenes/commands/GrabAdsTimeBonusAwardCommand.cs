/*
 * Grants the timed ads bonus. If the bonus is already available it is taken directly. Otherwise
 * the player is asked to confirm, must watch a rewarded ad and the watch is logged, and only then
 * is the bonus taken. The award from Take is granted, shown on the grab screen, and then dropped,
 * so Execute resolves with no value. If no rewarded ad is ready, the chain turns into an
 * explanatory alert.
 */
using System;
using Assets.game.commands;
using Assets.game.logic.adsTimeBonus;
using Assets.game.logic.ads;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using Assets.game.model.shared.award;
using analytics = Assets.game.logic.analytics;

namespace Assets.game.scenes.commands {
  internal class GrabAdsTimeBonusAwardCommand {


    readonly analytics.IAnalytics m_analytics = Locator.Resolve<analytics.IAnalytics>();
    readonly AdsTimeBonus m_dailyBonus = Locator.Resolve<AdsTimeBonus>();
    readonly Ads m_ads = Locator.Resolve<Ads>();
    readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();

    public Future Execute() {
      return Future.Value()
        .Then(() => {
          // When hasBonus is true, the ad and confirmation are skipped and the chain goes straight
          // to Take.
          if (m_dailyBonus.hasBonus.value)
            return Future.Value();
          return Future.Value()
            .Then(() => {
              // If the player does not choose Positive, ConfirmAlert rejects with
              // OperationCanceledException, so the ad, Take and the grant do not run.
              return ConfirmAlert();
            })
            .Then(() => {
              // This throw is what the typed Catch below handles.
              if (!m_ads.IsAdsTimeBonusRewardedReady)
                throw new NoAdsAvailableException();
              return m_ads.ShowAdsTimeBonusRewarded();
            })
            .Then(() => m_analytics.WatchDailyBonusRewardedAd());
        })
        .Then(() => m_dailyBonus.Take())
        .Then((AwardDef award) => new GrantAwardCommand(award).Execute().Then(() => Future.Value(award)))
        .Then((AwardDef award) => {
          var title = Localization.Localize("YOUR_AWARD");
          return m_router.OpenGrab(title, award).Then(() => Future.Value(award));
        })
        .Then(() => Future.Value())
        .Catch((NoAdsAvailableException ex) => {
          var title = Localization.Localize("NO_ADS_AVAILABLE_TITLE");
          // The "fast" text is used when a rewarded ad is still loading, and the general text is
          // used otherwise.
          var desc = m_ads.IsRewardedAdLoading ?
            Localization.Localize("NO_ADS_AVAILABLE_FAST_DESC") :
            Localization.Localize("NO_ADS_AVAILABLE_DESC");
          var ok = Localization.Localize("NO_ADS_AVAILABLE_OK");
          return m_router.Alert(title, desc, true, ok);
        });
    }

    Future ConfirmAlert() {
      var title = Localization.Localize("ADSTIMEBONUS_SKIP_POPUP_TITLE");
      var desc = Localization.Localize("ADSTIMEBONUS_SKIP_POPUP_MESSAGE");
      var ok = Localization.Localize("ADSTIMEBONUS_SKIP_POPUP_OK");
      var no = Localization.Localize("ADSTIMEBONUS_SKIP_POPUP_NO");
      // Only the Positive button lets the chain continue.
      return m_router.Alert(title, desc, true, ok, no)
        .Then((button) => button == AlertButton.Positive ? Future.Value() : Future.Error(new OperationCanceledException()));
    }


  }
}

/*
 * One spin runs at a time. A handler takes payment, then Spin chains the interactor's draw,
 * granting the award, the strip roll and the award screen, with m_busy held true throughout. The
 * model's atoms read m_busy, the fees and the account balances, so the buttons are disabled during
 * a spin and become usable again when funds or ad readiness allow.
 */
using System;
using Assets.game.commands;
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.model.shared.award;
using Assets.game.views.roulette;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.roulette
{
    /// <summary>
    /// Roulette page of the main scroll. A spin is paid with gold or tickets; while the ad rules
    /// allow it, the gold button spins for a rewarded ad instead. The award is granted as soon as
    /// it is drawn and shown once the strip stops.
    /// </summary>
    internal class RouletteScene : SingleViewScene<RouletteView, IRouletteModel>
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly RouletteInteractor m_interactor = new RouletteInteractor();
        private readonly RouletteRollerModel m_roller = new RouletteRollerModel();
        /// <summary>
        /// Set at the start of Spin and cleared by WhenComplete at the end of the chain; both
        /// handlers return early while it is true.
        /// </summary>
        private readonly IMutableAtom<bool> m_busy = Atom.Value(false);
        /// <summary>
        /// Assigned in CreateRouletteModel, so it is null until the constructor has built the
        /// model.
        /// </summary>
        private IAtom<bool> m_canAdsRoll;

        public RouletteScene(Transform parent = null)
        {
            SetHeader(new HeaderState { back = false, gold = true, ticket = true, settings = true, footer = true });
            CreateView(Defines.UI.Roulette, CreateRouletteModel(), parent);
        }

        private IRouletteModel CreateRouletteModel()
        {
            // Reads the busy flag so the ad rules are checked again when a spin ends.
            m_canAdsRoll = Atom.Func(() => !m_busy.value && m_ads.IsRouletteRewardedReady);
            // The gold button is usable with an ad ready even when gold is short, for example 30
            // gold against a fee of 50.
            return new RouletteModel
            {
                roller = m_roller,
                canAdsRoll = m_canAdsRoll,
                goldFee = Atom.Func(() => m_account.spinGoldFee.value.ToString()),
                ticketFee = Atom.Func(() => m_account.spinTicketFee.value.ToString()),
                goldRollInteractable = Atom.Func(() => !m_busy.value && (m_canAdsRoll.value || m_account.gold.value >= m_account.spinGoldFee.value)),
                ticketRollInteractable = Atom.Func(() => !m_busy.value && m_account.tickets.value >= m_account.spinTicketFee.value),
                onGoldPlay = OnGoldPlay,
                onTicketPlay = OnTicketPlay
            };
        }

        private void OnGoldPlay()
        {
            if (m_busy.value) return;
            // An ad takes priority: when one is ready, the spin is paid by the ad and no gold is
            // taken, even if the player has enough.
            if (m_canAdsRoll.value)
            {
                // Analytics is recorded only after the ad future succeeds, and the draw waits for
                // that whole chain.
                Spin(m_ads.ShowRouletteRewarded().Then(() => m_analytics.WatchRouletteRewardedAd()));
            }
            else if (m_account.gold.value >= m_account.spinGoldFee.value)
            {
                // The fee is read once, so the amount deducted and the amount logged are equal.
                var fee = m_account.spinGoldFee.value;
                m_account.DecrementGold(fee);
                m_analytics.SpinRouletteGold(fee);
                Spin(Future.Value());
            }
        }

        private void OnTicketPlay()
        {
            // Checked again here, not only by the interactable atom, so a tap the view lets
            // through cannot spend tickets the player lacks.
            if (m_busy.value || m_account.tickets.value < m_account.spinTicketFee.value) return;
            m_account.DecrementTicket(m_account.spinTicketFee.value);
            m_analytics.SpinRouletteTicket();
            Spin(Future.Value());
        }

        private void Spin(Future payment)
        {
            // Set before payment resolves, so taps made while an ad plays or the strip rolls are
            // ignored.
            m_busy.value = true;
            // The award is granted before the strip rolls, and the grab screen opens only after
            // Roll's future completes; a cancellation at any step is swallowed by the empty Catch,
            // but other exceptions are not caught here.
            payment
                .Then(() => m_interactor.Spin())
                .Then((AwardDef award) => new GrantAwardCommand(award).Execute()
                    .Then(() => m_roller.Roll(award))
                    .Then(() => router.OpenGrab("YOUR_AWARD".Localize(), award)))
                .Catch<OperationCanceledException>(ex =>
                {
                })
                .WhenComplete(() => m_busy.value = false);
        }
    }
}

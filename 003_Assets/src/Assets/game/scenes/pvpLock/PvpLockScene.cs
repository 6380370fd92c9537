/*
 * Blocks entry to online play until enough item sets are collected, showing how many of the total
 * have been grabbed and offering a way back; opening the screen is logged to analytics.
 */
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.itemsSetsRepo;
using Assets.game.views.pvpLock;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.pvpLock
{
    class PvpLockScene : SingleViewScene<PvpLockView, IPvpLock>
    {
        readonly IAccount m_account = Locator.Resolve<IAccount>();
        readonly ItemSetsRepo itemSetsRepo = Locator.Resolve<ItemSetsRepo>();
        readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();

        public PvpLockScene()
        {
            m_analytics.OpenPvp();

            // The requirement text is a function atom, so it reads the current grabbed-set count
            // and the total each time it is evaluated.
            CreateView(Defines.UI.PvpLock, new PvpLock(
                Atom.Func(() => "PVP_LOCK_REQUIREMENT".Localize("current", m_account.grabbedSets.value.Length, "total", itemSetsRepo.setsCount)),
                () => router.RouteBack(this)));
        }
    }
}

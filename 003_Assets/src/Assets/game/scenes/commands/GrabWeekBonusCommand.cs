/*
 * Handles GrabWeekBonusCommand, a command with no data. It refuses when the next weekly bonus is
 * not ready. Otherwise it reads the current day's award, activates the next bonus, grants the
 * award, logs the day to analytics and opens the grab screen. CreateWrapper provides the typed
 * wrapper used to dispatch to this handler.
 */
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using Assets.game.commands;
using Assets.game.logic.weekBonus;
using analytics = Assets.game.logic.analytics;

namespace Assets.game.scenes.commands {
  public class GrabWeekBonusCommand : ICommand { }

  [CommandHandler(typeof(GrabWeekBonusCommand))]
  public class GrabWeekBonusCommandHandler : ICommandHandler<GrabWeekBonusCommand>, IHasWrapper {

    readonly WeekBonus m_weekBonus = Locator.Resolve<WeekBonus>();
    readonly analytics.IAnalytics m_analytics = Locator.Resolve<analytics.IAnalytics>();
    readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();

    public object CreateWrapper() {
      return new HandlerWrapper<GrabWeekBonusCommandHandler, GrabWeekBonusCommand>(this);
    }

    public Future Execute(GrabWeekBonusCommand command) {
      return Future.Run(() => {
        // Thrown inside Future.Run, so the readiness failure is reported through the returned
        // future, with the remaining time in its message.
        if (!m_weekBonus.canGetNextBonus.value)
          throw new System.InvalidOperationException("WeekBonus not ready: left " + m_weekBonus.timeToNextBonus.value);
        // The day and its award are captured before ActivateNextBonus. Granting, analytics and the
        // grab screen therefore use these captured values, whatever the activation changes.
        var day = m_weekBonus.currentDay.value;
        var award = m_weekBonus.GetAwardByDay(day);
        m_weekBonus.ActivateNextBonus();
        return Future.Value()
          .Then(() => new GrantAwardCommand(award).Execute())
          .Then(() => m_analytics.GrabWeekBonus(day))
          .Then(() => {
            var title = Localization.Localize("DAILYBONUS_REWARD_TITLE");
            return m_router.OpenGrab(title, award);
          });
      });
    }

  }
}

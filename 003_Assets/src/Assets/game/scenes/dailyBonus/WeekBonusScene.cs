/*
 * Builds the week-bonus screen from the WeekBonus service. It creates one item view model for each
 * day from 1 to daysCount, choosing the kind by award type. It also sets up atoms for whether the
 * bonus can be taken and for a localized countdown. A grab rechecks availability, runs
 * GrabWeekBonusCommand through the scene context, and routes back once that future completes.
 * Every item view model gets its display state by comparing its own day number with the value of
 * the shared currentDay atom. The small static classes format localized day and amount labels and
 * place a day relative to the current one.
 */
using System.Linq;
using Assets.game.logic.weekBonus;
using Assets.game.model.shared.award;
using Assets.game.scenes.commands;
using Assets.game.views.weekBonus;
using Assets.game.views.weekBonus.items;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.resources;
using DraneTro.Unity;

namespace Assets.game.scenes.dailyBonus
{
    internal class WeekBonusScene : SingleViewScene<WeekBonusView, IWeekBonusViewModel>
    {
        /// <summary>
        /// One WeekBonus instance backs every atom and callback created by this scene.
        /// </summary>
        private readonly WeekBonus m_weekBonus = Locator.Resolve<WeekBonus>();

        public WeekBonusScene()
        {
            // The view model is built before CreateView, which receives it as the view's model.
            var viewModel = CreateWeekBonusViewModel();
            CreateView(Defines.UI.WeekBonus, viewModel);
            // Every header control is hidden on this screen.
            SetHeader(new HeaderState { back = false, ticket = false, gold = false, settings = false, footer = false });
        }

        private IWeekBonusViewModel CreateWeekBonusViewModel()
        {
            // The same availability value is checked again inside onGrab, so a stale button press
            // cannot grab.
            var canGetBonusAtom = Atom.Func(() => m_weekBonus.canGetNextBonus.value);
            // Days are 1-based: with daysCount 7, Range(1, 7) yields days 1 to 7, each paired with
            // GetAwardByDay(day).
            return new WeekBonusViewModel(
                                    items: Atom.Func(() => Enumerable.Range(1, m_weekBonus.daysCount).Select(day => CreateItemViewModel(m_weekBonus.GetAwardByDay(day), day)).ToArray()),
                                    canGrab: canGetBonusAtom,
                                    timeLeft: Atom.Func(() =>
                                                        {

                                                            var timeToNextBonus = m_weekBonus.timeToNextBonus.value;
                                                            // A null time means there is no countdown to show,
                                                            // so the label is empty.
                                                            if (timeToNextBonus == null) return string.Empty;
                                                            // The cast truncates total hours, so 26h15m40s gives
                                                            // hours 26, minutes 15 and seconds 40, not hours 2.
                                                            var hours = (int)timeToNextBonus.Value.TotalHours;
                                                            var minutes = timeToNextBonus.Value.Minutes;
                                                            var seconds = timeToNextBonus.Value.Seconds;
                                                            // For 1h05m the key is TIME_H_M, for 3m20s it is
                                                            // TIME_M_S, and for 45s it is TIME_S; all three
                                                            // values are passed whichever key is used.
                                                            var key = hours >= 1
                                                                          ? "TIME_H_M"
                                                                          : (minutes >= 1 ? "TIME_M_S" : "TIME_S");
                                                            return key.Localize("hour", hours, "min", minutes, "sec", seconds);
                                                        }),
                                    onGrab: () =>
                                             {
                                                 // Presses are ignored while the next bonus is
                                                 // unavailable.
                                                 if (!m_weekBonus.canGetNextBonus.value) return;
                                                 // The chain starts from Future.Value() so that the
                                                 // command runs inside Then, and routing back waits
                                                 // for that future to complete.
                                                 Future.Value()
                                                    .Then(() => context.ExecuteCommand(new GrabWeekBonusCommand()))
                                                    .WhenComplete(() => router.RouteBack(this));
                                             });
        }

        private IWeekBonusItemViewModel CreateItemViewModel(AwardDef awardDef, int day)
        {
            // Knife and Box share the knife item view model, and Gold and Ticket share the
            // currency one; any other type throws.
            switch (awardDef.type)
            {
                case AwardType.Character:
                    return CreateCharacterItemViewModel(awardDef, day);                    
                case AwardType.Knife:
                case AwardType.Box:
                    return CreateKnifeItemViewModel(awardDef, day);
                case AwardType.Gold:
                case AwardType.Ticket:
                    return CreateCurrencyItemViewModel(awardDef, day);
                default:
                    throw new System.ArgumentException(awardDef.type + "not supported in weekBonus");
            }
        }

        private IWeekBonusItemViewModel CreateKnifeItemViewModel(AwardDef awardDef, int day)
        {
            // The key joins the award's string form with "@" and the day, so identical awards on
            // different days still get distinct keys.
            return new WeekBonusKnifeItemViewModel(awardDef + "@" + day, awardDef, day, m_weekBonus.currentDay);
        }

        private IWeekBonusItemViewModel CreateCharacterItemViewModel(AwardDef awardDef, int day)
        {
            return new WeekBonusCharacterItemViewModel(awardDef + "@" + day, awardDef, day, m_weekBonus.currentDay);
        }

        private IWeekBonusItemViewModel CreateCurrencyItemViewModel(AwardDef awardDef, int day)
        {
            return new WeekBonusCurrencyItemViewModel(awardDef + "@" + day, awardDef, day, m_weekBonus.currentDay);
        }
    }

    class WeekBonusKnifeItemViewModel : ViewModel, IWeekBonusKnifeItemViewModel
    {
        private readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
        private readonly logic.itemRepo.ItemRepo m_knivesRepo = Locator.Resolve<logic.itemRepo.ItemRepo>();

        public WeekBonusKnifeItemViewModel(Key key,AwardDef award, int dayNum, IMutableAtom<int> currentDay) : base(key)
        {
            type = Atom.Func(() => AwardUtils.GetAwardTypeKey(award.type));
            day = Atom.Func(() => DayFormatter.GetDay(dayNum));
            // State is recomputed from currentDay.value each time the atom is evaluated, not fixed
            // at construction.
            state = Atom.Func(() => WeekBonusItemStateUtils.GetWeekBonusItemState(dayNum, currentDay.value));
            // The icon is found through ItemRepo by award and then loaded as a sprite by
            // ResourcesService.
            icon = Atom.Func(() => m_resources.LoadSprite(m_knivesRepo.GetItem(award).icon));
        }

        public IAtom<string> type { get; set; }
        public IAtom<string> day { get; set; }
        public IAtom<WeekBonusItemState> state { get; set; }
        public IAtom<UnityEngine.Sprite> icon { get; set; }			
    }

    class WeekBonusCharacterItemViewModel : ViewModel, IWeekBonusCharacterItemViewModel
    {
        private readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
        private readonly logic.itemRepo.ItemRepo m_characterRepo = Locator.Resolve<logic.itemRepo.ItemRepo>();

        public WeekBonusCharacterItemViewModel(Key key, AwardDef award, int dayNum, IMutableAtom<int> currentDay) : base(key)
        {
            type = Atom.Func(() => AwardUtils.GetAwardTypeKey(award.type));
            day = Atom.Func(() => DayFormatter.GetDay(dayNum));
            state = Atom.Func(() => WeekBonusItemStateUtils.GetWeekBonusItemState(dayNum, currentDay.value));
            // Characters are looked up in the same ItemRepo type as knives.
            icon = Atom.Func(() => m_resources.LoadSprite(m_characterRepo.GetItem(award).icon));
        }

        public IAtom<string> type { get; set; }
        public IAtom<string> day { get; set; }
        public IAtom<WeekBonusItemState> state { get; set; }
        public IAtom<UnityEngine.Sprite> icon { get; set; }			
    }

    class WeekBonusCurrencyItemViewModel : ViewModel, IWeekBonusCurrencyItemViewModel
    {

        private readonly logic.weekBonus.WeekBonus m_weekBonus = Locator.Resolve<logic.weekBonus.WeekBonus>();

        public WeekBonusCurrencyItemViewModel(Key key, AwardDef award, int dayNum, IMutableAtom<int> currentDay) : base(key)
        {
            // The currency type label comes from WeekBonus by day, not from award.type.
            type = Atom.Func(() => m_weekBonus.GetTypeByDay(dayNum));
            // Only the currency item shows an amount, formatted from the award's amount.
            amount = Atom.Func(() => AmountFormatter.GetAmount(award.amount));
            day = Atom.Func(() => DayFormatter.GetDay(dayNum));
            state = Atom.Func(() => WeekBonusItemStateUtils.GetWeekBonusItemState(dayNum, currentDay.value));
        }

        public IAtom<string> type { get; set; }
        public IAtom<string> amount { get; set; }
        public IAtom<string> day { get; set; }
        public IAtom<WeekBonusItemState> state { get; set; }			
    }

    static class DayFormatter
    {
        public static string GetDay(int day)
        {
            return "DAILYBONUS_VIEW_DAY_LABEL".Localize("num", day);
        }
    }

    static class AmountFormatter
    {
        public static string GetAmount(int amount)
        {
            return "DAILYBUNOS_VIEW_AMOUNT".Localize("num", amount);
        }
    }

    static class WeekBonusItemStateUtils
    {
        /// <summary>
        /// Order matters; with current 3, day 3 is Today, day 4 is Tomorrow, days 1 and 2 are
        /// Earlier, and day 5 or later is Later.
        /// </summary>
        public static WeekBonusItemState GetWeekBonusItemState(int day, int current)
        {
            if (current == day) return WeekBonusItemState.Today;
            if (current+1 == day) return WeekBonusItemState.Tomorrow;
            if (day < current) return WeekBonusItemState.Earlier;
            return WeekBonusItemState.Later;
        }
    }
}

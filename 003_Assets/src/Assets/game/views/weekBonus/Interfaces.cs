/*
 * Week bonus screen model: a bound array of day items, a grab flag, a time-left text and the grab
 * action. Each day carries a day text and a state; knife and character days add an icon, and
 * currency days add a type and an amount.
 */
using System;
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.weekBonus
{
    public interface IWeekBonusViewModel
    {
        IAtom<IWeekBonusItemViewModel[]> items { get; }
        IAtom<bool> canGrab { get; }
        IAtom<string> timeLeft { get; }
        Action onGrab { get; }
    }

    public interface IWeekBonusItemViewModel : IHasKey
    {
        IAtom<string> day { get; }
        IAtom<WeekBonusItemState> state { get; }
    }

    public interface IWeekBonusKnifeItemViewModel : IWeekBonusItemViewModel
    {
        IAtom<Sprite> icon { get; }
    }

    public interface IWeekBonusCharacterItemViewModel : IWeekBonusItemViewModel
    {
        IAtom<Sprite> icon { get; }
    }

    public interface IWeekBonusCurrencyItemViewModel : IWeekBonusItemViewModel
    {
        IAtom<string> type { get; }
        IAtom<string> amount { get; }
    }

    /// <summary>
    /// The order counts: a state below Tomorrow shows as unlocked.
    /// </summary>
    public enum WeekBonusItemState
    {
        /// <summary>
        /// Earlier (0) and Today (1) fall below Tomorrow (2) and show unlocked, while Tomorrow and
        /// Later (3) do not.
        /// </summary>
        Earlier,
        Today,
        Tomorrow,
        Later
    }
}

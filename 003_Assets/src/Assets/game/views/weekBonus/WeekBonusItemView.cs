/*
 * Base view for one day of the week bonus. It renders the day label and toggles up to three
 * optional state markers from the model's state atom. Subclasses add the reward-specific parts
 * after calling base.Render.
 */
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;

namespace Assets.game.views.weekBonus
{
    public class WeekBonusItemView<TWeekBonusItemViewModel> : KeyedUIView<TWeekBonusItemViewModel> where TWeekBonusItemViewModel : IWeekBonusItemViewModel
    {
        [NotNull] public TMP_Text m_dayText;
        public GameObject m_unlocked;
        public GameObject m_tomorrow;
        public GameObject m_today;

        protected override void Render()
        {
            base.Render();
            m_dayText.text = model.day.value;

            WeekBonusItemState state = model.state.value;

            // Each marker is optional; Unity's object truth check skips a marker that is
            // unassigned or destroyed.
            if (m_unlocked)
            {
                // Depends on enum order: states before Tomorrow count as unlocked.
                m_unlocked.SetActive(state < WeekBonusItemState.Tomorrow);
            }

            if (m_tomorrow)
            {
                m_tomorrow.SetActive(state == WeekBonusItemState.Tomorrow);
            }

            if (m_today)
            {
                m_today.SetActive(state == WeekBonusItemState.Today);
            }
        }
    }
}

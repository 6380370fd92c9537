/*
 * Week bonus item for a knife reward: after the base day and state rendering, it sets the icon
 * image from the model's icon atom.
 */
using DraneTro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.weekBonus.items
{
    public sealed class WeekBonusKnifeItemView : WeekBonusItemView<IWeekBonusKnifeItemViewModel>
    {
        [NotNull] public Image m_icon;

        protected override void Render()
        {
            base.Render();
            m_icon.sprite = model.icon.value;
        }
    }
}

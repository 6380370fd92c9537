/*
 * Week bonus item for a currency reward: it shows the amount text and enables only the
 * CurrencyRoot objects whose type string matches the model's type.
 */
using TMPro;
using UnityEngine;

namespace Assets.game.views.weekBonus.items
{
    public sealed class WeekBonusCurrencyItemView : WeekBonusItemView<IWeekBonusCurrencyItemViewModel>
    {
        [System.Serializable]
        public class CurrencyRoot
        {
            public string type;
            public GameObject gameObject;
        }

        public TMP_Text m_amount;
        public CurrencyRoot[] m_roots;

        protected override void Render()
        {
            base.Render();

            m_amount.text = model.amount.value;

            string type = model.type.value;
            foreach (CurrencyRoot root in m_roots)
            {
                // This uses ordinal string equality, so if no root matches, all are disabled, and
                // roots sharing a type are all shown.
                root.gameObject.SetActive(root.type == type);
            }
        }
    }
}

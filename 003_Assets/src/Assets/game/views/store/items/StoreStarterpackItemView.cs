/*
 * Shows a starter pack offer from its keyed model. Each render copies the price and time-left
 * strings into the text fields, and the buy button calls the model's Buy.
 */
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.store.items
{
    public class StoreStarterpackItemView : KeyedUIView<IStoreStarterpackModel>
    {
        [Header("Texts")]
        [SerializeField, NotNull] private TMP_Text m_timeLeftText;
        [SerializeField, NotNull] private TMP_Text m_priceText;

        [Header("Buttons")]
        [SerializeField, NotNull] private Button m_buyButton;

        protected override void Awake()
        {
            base.Awake();
            // The lambda reads model when the click happens, so it reaches whichever model is
            // current, not the one present when Awake ran.
            m_buyButton.onClick.AddListener(() => model.Buy());
        }

        protected override void Render()
        {
            base.Render();
            m_priceText.text = model.price;
            m_timeLeftText.text = model.timeLeft;
        }
    }
}

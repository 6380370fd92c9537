/*
 * Forwards next-button clicks to the tutorial model's OnNextClick; the listener is added once in
 * Awake and reads the model at click time.
 */
using DraneTro.Arch.View;
using UnityEngine.UI;

namespace Assets.game.views.tutorial
{
    public sealed class TutorialView : UIAnimatedView<ITutorialViewModel>
    {
        public Button m_nextButton;

        protected override void Awake()
        {
            base.Awake();
            m_nextButton.onClick.AddListener(OnNextClick);
        }

        private void OnNextClick()
        {
            model.OnNextClick();
        }
    }
}

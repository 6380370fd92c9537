/*
 * Binds a labelled button to an ITextButton model: Render copies the current value of the text
 * atom into the label, and each click invokes the model's onTap through
 * ActionExtensions.TryInvoke. TextButton is a plain holder for the text atom and the tap action.
 */
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DraneTro.Arch.View.Primitives
{
    public sealed class TextButtonView : UIView<ITextButton>
    {
        [SerializeField, NotNull]
        private TMP_Text m_text;
        
        [SerializeField, NotNull]
        private Button m_button;

        protected override void Awake()
        {
            base.Awake();

            // The listener reads model at click time, so it calls the action of whichever model is
            // current.
            m_button.onClick.AddListener(() => ActionExtensions.TryInvoke(model.onTap));
        }

        protected override void Render()
        {
            base.Render();

            m_text.text = model.text.value;
        }
    }
    
    public class TextButton : ITextButton
    {
        public TextButton(IAtom<string> text, System.Action onTap)
        {
            this.text = text;
            this.onTap = onTap;
        }

        public IAtom<string> text { get; private set; }
        
        public System.Action onTap { get; private set; }
    }
}

/*
 * Binds the input field to one mutable atom, so the positive button reports the text as it stands
 * at click time, not the starting text. Every exit reports through the single onResult callback.
 */
using System;
using Assets.game.views.alertBox;
using DraneTro.Async;

namespace Assets.game.scenes.alertBox
{
    /// <summary>
    /// Asks for a text: the positive button reports what was typed, the negative button and Back
    /// report null.
    /// </summary>
    internal class AlertInputBoxScene : SingleViewScene<AlertInputBoxView, IAlertInputBoxModel>
    {
        /// <summary>
        /// Shared with the view as the model's input; starts as the given text.
        /// </summary>
        private readonly IMutableAtom<string> m_input;
        private readonly Action<string> m_onResult;

        public AlertInputBoxScene(string title, string message, string subMessage, string input, string positive,
            string negative, Action<string> onResult)
        {
            m_input = Atom.Value(input);
            m_onResult = onResult;
            CreateView(Defines.UI.AlertInputBox, new AlertInputBoxModel
            {
                title = Atom.Value(title),
                message = Atom.Value(message),
                subMessage = Atom.Value(subMessage),
                input = m_input,
                positive = AlertBoxScene.CreateButton(positive, () => onResult(m_input.value)),
                negative = AlertBoxScene.CreateButton(negative, () => onResult(null))
            });
        }

        /// <summary>
        /// Back reports null even when no negative button is shown, so callers must treat null as
        /// cancel.
        /// </summary>
        protected override void OnBack()
        {
            m_onResult(null);
        }
    }
}

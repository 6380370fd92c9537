using System;
using Assets.game.views.alertBox;
using DraneTro.Async;

namespace Assets.game.scenes.alertBox
{
    /// <summary>
    /// A message with up to two buttons; a null label leaves its button out. The close button and
    /// Back report Close, and only when the alert is cancellable.
    /// </summary>
    internal class AlertBoxScene : SingleViewScene<AlertBoxView, IAlertBoxModel>
    {
        private readonly bool m_cancellable;
        private readonly Action<AlertBoxButton> m_onButton;

        public AlertBoxScene(string title, string message, bool cancellable, string positive, string negative,
            AlertMode mode, Action<AlertBoxButton> onButton)
        {
            m_cancellable = cancellable;
            m_onButton = onButton;
            CreateView(Defines.UI.AlertBox, new AlertBoxModel
            {
                title = Atom.Value(title),
                message = Atom.Value(message),
                positive = CreateButton(positive, () => onButton(AlertBoxButton.Positive)),
                negative = CreateButton(negative, () => onButton(AlertBoxButton.Negative)),
                onClose = Close
            });
        }

        internal static IAlertBoxButtonModel CreateButton(string text, Action onClick)
        {
            if (text == null)
                return null;
            return new AlertBoxButtonModel { text = Atom.Value(text), onClick = onClick };
        }

        protected override void OnBack()
        {
            Close();
        }

        private void Close()
        {
            if (m_cancellable)
                m_onButton(AlertBoxButton.Close);
        }
    }
}

/*
 * Dispatches commands to registered handlers and forwards UI requests from the rest of the game to
 * the App's currencies view, currencies model and footer panel. RegisterCommandHandlers builds a
 * map from command type to a handler wrapper, and both ExecuteCommand overloads look up that map.
 * So registration must run before any command is executed, or every lookup misses. Footer
 * visibility is also tracked here, in m_footerVisible, so the footer view is only told to show or
 * hide when the state actually changes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.game.views.currencies;
using Assets.game.views.footerPanel;
using DraneTro.Async;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.game.app
{
    public class AppContext : IAppContext
    {
        private readonly App m_app;
        /// <summary>
        /// Keyed by the exact command type named in each handler's CommandHandlerAttribute; the
        /// value is the wrapper the handler created, not the handler itself.
        /// </summary>
        private readonly Dictionary<Type, object> m_handlers = new Dictionary<Type, object>();
        /// <summary>
        /// Starts false, so a first SetActiveFooter(false) does nothing and a first
        /// SetActiveFooter(true) calls Show.
        /// </summary>
        private bool m_footerVisible;

        internal AppContext(App app)
        {
            m_app = app;
        }

        public void RegisterCommandHandlers()
        {
            // Every type returned here must carry a CommandHandlerAttribute, have a parameterless
            // constructor and implement IHasWrapper; otherwise the index, CreateInstance or the
            // cast throws.
            var commandHandlerTypes = CommandHandlerUtility.ResolveCommandHandlers();
            foreach (var type in commandHandlerTypes)
            {
                var attribs = (CommandHandlerAttribute[]) type.GetCustomAttributes(typeof (CommandHandlerAttribute), false);
                var handler = (IHasWrapper) Activator.CreateInstance(type);
                // Dictionary.Add throws if two handlers name the same command type, and calling
                // this method a second time throws on the first repeat.
                m_handlers.Add(attribs[0].commandType, handler.CreateWrapper());
            }
        }

        public Future ExecuteCommand(ICommand command)
        {
            object handlerInstance;
            // The lookup uses the command's exact runtime type, so a subclass of a registered
            // command type finds no handler.
            if (!m_handlers.TryGetValue(command.GetType(), out handlerInstance))
                throw new InvalidOperationException("No handler for " + command.GetType());
            var handler = (IHandlerWrapper) handlerInstance;
            return handler.Handle(command);
        }

        public Future<TResult> ExecuteCommand<TResult>(ICommand<TResult> command)
        {
            object handlerInstance;
            if (!m_handlers.TryGetValue(command.GetType(), out handlerInstance))
            {
                // Unlike the non-generic overload, which throws, a missing handler is reported
                // through a failed future.
                return Future.Error<TResult>(new CommandHandlerNotFoundException(command.GetType()));
            }
            // Assumes the wrapper stored for this command type implements IHandlerWrapper<TResult>
            // for the same TResult; a mismatch throws InvalidCastException.
            var handler = (IHandlerWrapper<TResult>) handlerInstance;
            return handler.Handle(command);
        }

        public void Toast(string message)
        {
            m_app.currenciesView.Toast(message);
        }

        public void SimulateCurrency(string item, int amount, Vector2 position, CurrencyPositionType type = CurrencyPositionType.Legacy)
        {
            m_app.currenciesView.SimulateCurrency(item, amount, position, type);
            DraneTro.Audio.Audio.GetPlayer(Defines.Audio.CURRENCY).Play();
        }

        void HideFooter()
        {
            if (m_footerVisible == false)
                return;
            m_footerVisible = false;
            m_app.footerPanelView.Hide();
        }

        void ShowFooter()
        {
            if (m_footerVisible == true)
                return;
            m_footerVisible = true;
            m_app.footerPanelView.Show();
        }

        public void SetActiveFooter(bool value)
        {
            if (value)
                ShowFooter();
            else
                HideFooter();
        }

        public void MainMenuScroll(int index)
        {
            // Scrolling is forwarded only when the footer's GameObject is active and this context
            // also considers it visible.
            if (m_app.footerPanelView.gameObject.activeSelf == false)
                return;
            if (m_footerVisible == false)
                return;
            m_app.footerPanelView.OnScroll(index);
        }

        public void UpdateAmounts()
        {
            m_app.currenciesModel.UpdateAmounts();
        }

        public void FreezeAmounts()
        {
            m_app.currenciesModel.FreezeAmounts();
        }

        /// <summary>
        /// A null argument leaves that element unchanged; for example SetHeaderEnabled(null, true,
        /// null, null, false) shows gold, hides the footer and leaves back, ticket and settings as
        /// they were.
        /// </summary>
        public void SetHeaderEnabled(bool? back, bool? gold, bool? ticket, bool? settings, bool? footer)
        {
            if (back != null)
                m_app.currenciesModel.SetBackVisible(back.Value);
            if (gold != null)
                m_app.currenciesModel.SetGoldVisible(gold.Value);
            if (ticket != null)
                m_app.currenciesModel.SetTicketVisible(ticket.Value);
            if (settings != null)
                m_app.currenciesModel.SetSettingsVisible(settings.Value);
            if (footer != null)
                SetActiveFooter(footer.Value);
        }
    }
}

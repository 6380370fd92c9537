using Assets.game.views.currencies;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game
{
    /// <summary>
    /// The app's services for scenes: commands, and the shared header and footer.
    /// </summary>
    public interface IAppContext
    {
        Future ExecuteCommand(ICommand command);
        Future<TResult> ExecuteCommand<TResult>(ICommand<TResult> command);
        void Toast(string message);
        void SimulateCurrency(string item, int amount, Vector2 position, CurrencyPositionType type = CurrencyPositionType.Legacy);
        void MainMenuScroll(int index);
        void SetHeaderEnabled(bool? back, bool? gold, bool? ticket, bool? settings, bool? footer);
    }
}

/*
 * Sets up the main menu with callbacks to the levels map and the PvP lock screen, and asks for
 * exit confirmation on back. On construction it activates the next week bonus if the current day
 * is 0. It then opens the week bonus screen when a bonus can be claimed.
 */
using Assets.game.logic.weekBonus;
using Assets.game.views.mainMenu;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;
using IAccount = Assets.game.logic.account.IAccount;

namespace Assets.game.scenes.main
{
	internal class MainMenuScene : SingleViewScene<MainMenuView, IMainMenuModel>
	{
		private readonly WeekBonus m_weekBonus = Locator.Resolve<WeekBonus>();
		private readonly IAccount m_account = Locator.Resolve<IAccount>();
		
		public MainMenuScene(Transform parent = null)
		{
			SetHeader(new HeaderState {back = false, gold = true, ticket = true, settings = true, footer = true});
			CreateView(Defines.UI.MainMenu, CreateMainMenuModel(), parent);

			var future = Future.Value();
			if (m_weekBonus.currentDay.value == 0)
			{
			    m_weekBonus.ActivateNextBonus();
			}

			// Checked after the possible activation, so a bonus activated just above can open the
			// week bonus screen during the same construction.
			if (m_weekBonus.canGetNextBonus.value)
			{
				future = future.Then(() => router.OpenWeekBonus());
			}
		}

		protected override void OnBack()
		{
			var title = "EXITGAME_POPUP_TITLE".Localize();
			var message = "EXITGAME_POPUP_DESC".Localize();
			var accept = "EXITGAME_POPUP_OK".Localize();
			var decline = "EXITGAME_POPUP_NO".Localize();
			router
				.Alert(title, message, true, decline, accept, AlertMode.Default)
				.Then(button =>
				{
					// The application quits only on the Negative button; no action is taken for
					// any other button.
					if (button == AlertButton.Negative)
					{
						Application.Quit();
					}
				});
		}

		private IMainMenuModel CreateMainMenuModel()
		{
			return new MainMenuModel(
				() => router.OpenLevelsMap(),
				() => router.OpenPvpLock()
			);
		}
	}
}

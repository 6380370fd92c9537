/*
 * Completes the current quest. With no quest it does nothing. A locked quest is handled only when
 * try-buy is set: the player pays the skip price in gold and the quest unlocks without the gold
 * reward. An unlocked quest unlocks with the gold reward. Unlocking shows the completion screen,
 * grants and shows any extra awards, then the gold, advances to the next quest and shows it unless
 * none is left. Cancellations are swallowed, so declining completes the future normally.
 */
using Assets.game.commands;
using Assets.game.logic.account;
using Assets.game.logic.quests;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using System;

namespace Assets.game.scenes.commands {
	internal sealed class CompleteQuestCommand {

        private readonly Quests m_quests = Locator.Resolve<Quests>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly IAppRouter m_router;

		private bool m_tryBuyCompletion;

        public CompleteQuestCommand(IAppRouter router) {
            m_router = router;
        }

		/// <summary>
		/// Returns this, so the call can be chained before Execute.
		/// </summary>
		public CompleteQuestCommand SetTryBuyCompletion(bool value) {
			m_tryBuyCompletion = value;
			return this;
		}

        public Future Execute() {
			return
				Future.Run(() => {
					if(m_quests.currentQuest == null) {
                        return Future.Value();
					}
					if (!m_quests.currentQuest.unlocked) {
						// A bought completion unlocks with grantAwardGold false, so the skip price
						// replaces the gold reward.
						if (!m_tryBuyCompletion) {
							return Future.Value();
						}

						return
							Future.Value()
							.Then(() => Buy())
							.Then(() => Unlock(false));
					}
					else {
						return Unlock(true);
					}
				})
				.Catch<OperationCanceledException>((ex) => { });
        }

		private Future Unlock(bool grantAwardGold) {
			// Read before NextQuest runs, so the amount belongs to the quest being finished.
			var awardGold = m_quests.questCompleteGold;

			return
				Future.Value()
				.Then(() => m_router.ShowQuestCompleted())
				.Then(() => {
					if (!m_quests.currentHasExtraAward) {
						return Future.Value();
					}
					else {
						// All extra awards are granted first, then their popups open one after
						// another.
						return
							Future.Value()
							.Then(() => Future.ForEach(m_quests.currentExtraAward, (award) => new GrantAwardCommand(award).Execute()))
							.Then(() => Future.ForEach(m_quests.currentExtraAward, (award) => OpenQuestAwardGrab(award)));
					}
				})
				.Then(() => {
					if(!grantAwardGold) {
						return Future.Value();
					}
					else {
						// Gold is shown first and granted after, the reverse of the extra-award
						// order.
						return
							Future.Value()
							.Then(() => OpenQuestAwardGrab(AwardDef.NewGoldAward(awardGold)))
							.Then(() => new GrantAwardCommand(AwardDef.NewGoldAward(awardGold)).Execute());
					}
				})
				.Then(() => m_quests.NextQuest())
				.Then(
					() => {
						if(m_quests.currentQuest == null) {
							// Last quest was done
							return Future.Value();
						}
						else {
							return m_router.ShowQuestNext();
						}
					}
				);
		}

		/// <summary>
		/// Declining throws OperationCanceledException. Too little gold shows a notice and then
		/// cancels; for example, a skip price of 100 with 60 gold leaves the quest locked.
		/// Otherwise the quest is completed and the gold deducted.
		/// </summary>
		private Future Buy() {
			return Future.Run(
				() => {
					var goldAmount = m_quests.skipQuestGold;
					return
						AlertSkipForGold(goldAmount)
						.Then(
							(button) => {
								if(button != AlertButton.Positive) {
									throw new OperationCanceledException();
								}
								else {
									if(m_account.gold.value < goldAmount) {
										return AlertNoGold()
										.Then(() => {
											throw new OperationCanceledException();
										});
									}
									else {
										m_quests.CompleteQuest();
										m_account.DecrementGold(goldAmount);
									}
									return Future.Value();
								}
							}
						);
				});
		}

		private Future OpenQuestAwardGrab(AwardDef award) {
			return m_router.OpenGrab(DraneTro.Localization.Localization.Localize("QUEST_COMPLETED"), award, false);
		}

		private Future<AlertButton> AlertSkipForGold(int skipGold) {
			var title = Localization.Localize("QUEST_SKIP_POPUP_TITLE");
			var desc = Localization.Localize("QUEST_SKIP_POPUP_DESC","num",skipGold);
			var okTitle = Localization.Localize("QUEST_SKIP_POPUP_OK");
			var noTitle = Localization.Localize("QUEST_SKIP_POPUP_NO");

			return m_router.Alert(title, desc, true, okTitle, noTitle);
		}

		private Future AlertNoGold() {
			var title = Localization.Localize("QUEST_SKIP_POPUP_TITLE");
			var desc = Localization.Localize("QUEST_SKIP_POPUP_NO_GOLD_DESC");
			var okTitle = Localization.Localize("QUEST_SKIP_POPUP_NO_GOLD_OK");
			return m_router.Alert(title, desc, true, okTitle);
		}
	}
}

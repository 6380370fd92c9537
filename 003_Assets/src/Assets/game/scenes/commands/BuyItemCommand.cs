/*
 * Buys an item: BuyItemCommand holds the item key, price and awards, and its handler runs the
 * purchase as one future chain. The handler charges by price type: store purchase, gold, tickets
 * or a rewarded ad. It then grants every award, then opens one grab popup per award, and returns
 * Full. An ad purchase that still needs more views stops before granting and returns Partial. A
 * lack of funds, a missing ad or a declined confirmation fails the future with an exception.
 */
using Assets.game.commands;
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.adsStore;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Purchasing;
using DraneTro.Unity;
using System;

namespace Assets.game.scenes.commands {
	/// <summary>
	/// awardDefs is a params array, so it may be empty; the grant and popup loops then do nothing.
	/// </summary>
	public class BuyItemCommand:ICommand<BuyItemCommandResult>
    {
		public BuyItemCommand(
			string itemKey,
			PriceDef priceDef,
			params AwardDef[] awardDefs
		) {
			this.itemKey = itemKey;
			this.priceDef = priceDef;
			this.awardDefs = awardDefs;
		}

		public string itemKey { get; private set; }

		public PriceDef priceDef { get; private set; }

		public AwardDef[] awardDefs { get; private set; }
	}

    [CommandHandler(typeof(BuyItemCommand))]
    public class BuyItemCommandHandler : ICommandHandler<BuyItemCommand, BuyItemCommandResult>, IHasWrapper
    {
		private readonly IStore m_store = Locator.Resolve<IStore>();
		private readonly IAccount m_account = Locator.Resolve<IAccount>();
		private readonly Ads m_ads = Locator.Resolve<Ads>();
		private readonly AdsStore m_adsStore = Locator.Resolve<AdsStore>();
        private readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();

        public object CreateWrapper() {
            return new HandlerWrapper<BuyItemCommandHandler, BuyItemCommand, BuyItemCommandResult>(this);
        }

        /// <summary>
        /// All awards are granted before any popup opens. Catch turns only AdsProcessedException
        /// into Partial; every other exception fails the returned future.
        /// </summary>
        public Future<BuyItemCommandResult> Execute(BuyItemCommand command) {
			return
				Future.Value()
				.Then(
					() => {
						switch (command.priceDef.type) {
							case PriceType.Real:
								// Real-money purchase: the store buy comes first, then ads are
								// disabled and the banner is re-checked.
								return Future.Value()
								.Then(
									() => m_store.BuyProduct(command.itemKey)
								)
								.Then(() => m_account.DisableAds())
								.Then(() => m_ads.CheckBanner());

							case PriceType.Gold:
								// The balance is checked before the confirm dialog, and gold is
								// deducted only after a positive answer. For example, 50 gold
								// against a price of 80 throws NoEnoughtGoldException with no
								// dialog.
								if (m_account.gold.value < command.priceDef.amount) {
									throw new NoEnoughtGoldException();
								}
								else {
									return Future.Value()
										.Then(() => AlertGoldConfirm(command.priceDef.amount))
										.Then(() => m_account.DecrementGold(command.priceDef.amount));
								}

							case PriceType.Ticket:
								if (m_account.tickets.value < command.priceDef.amount) {
									throw new NoEnoughtTicketException();
								}
								else {
									return Future.Value()
										.Then(() => AlertTicketConfirm(command.priceDef.amount))
										.Then(() => m_account.DecrementTicket(command.priceDef.amount));
								}

							// Each completed ad adds one view for this item. While m_adsStore.Left
							// still reports more than zero, AdsProcessedException skips the awards
							// and the result is Partial.
							case PriceType.Ads:
								if (!m_ads.IsCollectionRewardedReady) {
									throw new NoAdsAvailableException();
								}
								else {
									return m_ads.ShowCollectionRewarded()
										.Then(() => {
											m_adsStore.Add(command.itemKey, 1);
											if (m_adsStore.Left(command.itemKey, command.priceDef.amount) > 0) {
												throw new AdsProcessedException();
											}
											else {
												return Future.Value();
											}
										});
								}

							default:
								throw new ArgumentException("Unknown price type " + command.priceDef.type);
						}
					}
				)
				.Then(
					() =>
						Future.ForEach(
							command.awardDefs,
							(award) => new GrantAwardCommand(award).Execute()
						)
				)
				.Then(
					() => Future.ForEach(
						command.awardDefs,
						(award) => m_router.OpenGrab(DraneTro.Localization.Localization.Localize("GREAT_PURCHASE"), award, true)
					)
				)
				.Then(() => Future.Value<BuyItemCommandResult>(BuyItemCommandResult.Full))
				.Catch<AdsProcessedException>((ex) => BuyItemCommandResult.Partial);
		}

		private Future AlertGoldConfirm(int amount) {
			return AlertConfirm(DraneTro.Localization.Localization.Localize("PRICE_GOLD", "num", amount));
		}

		private Future AlertTicketConfirm(int amount) {
			return AlertConfirm(DraneTro.Localization.Localization.Localize("PRICE_TICKET", "num", amount));
		}

		/// <summary>
		/// Any answer other than Positive throws OperationCanceledException, which stops the
		/// purchase before any charge.
		/// </summary>
		private Future AlertConfirm(string price) {
			var title = DraneTro.Localization.Localization.Localize("STORE_CONFIRM_TITLE");
			var msg = DraneTro.Localization.Localization.Localize("STORE_CONFIRM_MESSAGE", "price", price);
			var ok = DraneTro.Localization.Localization.Localize("STORE_CONFIRM_OK");
			var no = DraneTro.Localization.Localization.Localize("STORE_CONFIRM_NO");

            return m_router.Alert(title, msg, true, ok, no).Then(b => {
                if(b != AlertButton.Positive) {
                    throw new OperationCanceledException();
                }
            });
		}

		/// <summary>
		/// Private signal used only to end an unfinished ad purchase with a Partial result.
		/// </summary>
		class AdsProcessedException : Exception { }
    }
}

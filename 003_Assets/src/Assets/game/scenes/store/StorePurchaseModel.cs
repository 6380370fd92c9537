/*
 * View model for one ticket pack in the store grid. It formats the pack's amount and its localized
 * real-money price. Buy runs a BuyItemCommand that awards that many tickets, sends analytics only
 * on a full result, and logs any failure. The nested resolver picks the prefab from the model's
 * index: 1, 2 and 3 use templates B, C and D, and any other index uses template A.
 */
namespace Assets.game.scenes.store {
    using Assets.game.logic.analytics;
    using Assets.game.model.shared.award;
    using Assets.game.model.shared.price;
    using Assets.game.model.store;
    using Assets.game.scenes.commands;
    using Assets.game.scenes.helpers;
    using Assets.game.views.store.items;
    using DraneTro.Arch.View;
    using DraneTro.Async;
    using DraneTro.Localization;
    using DraneTro.Unity;
    using UnityEngine;

    [AttachViewResolver(typeof(StorePurchaseModelViewResolver))]
    public class StorePurchaseModel : ViewModel, IStorePurchaseModel {
        readonly StoreItemDef m_def;
        readonly int m_index;

        public StorePurchaseModel(Key key, StoreItemDef def, int index) : base(key) {
            m_def = def;
            m_index = index;
        }

        public int type { get { return m_index; } }

        #region IStorePurchaseModel
        public string amount {
            get {
                return Atom.Of(ref m_amountMem, () => Localization.Localize("AWARD_AMOUNT", "num", m_def.amount));
            }
        }

        public string price {
            get {
                return Atom.Of(ref m_priceMem, () => {
                    return m_priceHelper.GetLocalizedPrice(m_def.key, PriceDef.NewReal());
                });
            }
        }

        public void Buy() {
            Future.Value()
                .Then(() => {
                    var key = m_def.key;
                    var price = PriceDef.NewReal();
                    // The award comes from the definition's amount alone, as one ticket award. A
                    // definition with amount 100 buys a single award of 100 tickets.
                    var awards = new AwardDef[] { AwardDef.NewTicketAward(m_def.amount) };

                    var buy = new BuyItemCommand(key, price, awards);
                    return m_context.ExecuteCommand(buy);
                })
                .Then(result => {
                    if (result == BuyItemCommandResult.Full) {
                        m_analytics.PurchaseTicket(m_def.key);
                    }
                })
                .Catch(Debug.LogException);
        }
        #endregion

        class StorePurchaseModelViewResolver : IViewResolver {
            public string Resolve(IHasKey model) {
                var purchase = (IStorePurchaseModel)model;
                switch (purchase.type) {
                    case 3: return "prefabs/store/Purchase D Item Template";
                    case 2: return "prefabs/store/Purchase C Item Template";
                    case 1: return "prefabs/store/Purchase B Item Template";
                    default: return "prefabs/store/Purchase A Item Template";
                }
            }
        }

        readonly IAppContext m_context = Locator.Resolve<IAppContext>();
        readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        IAtom<string> m_amountMem;
        readonly PriceHelper m_priceHelper = new PriceHelper();
        IAtom<string> m_priceMem;

    }

}

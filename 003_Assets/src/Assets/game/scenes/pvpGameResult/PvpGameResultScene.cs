/*
 * Shows the outcome of an online race from the passed bundle: the place, whether it was a win, the
 * signed rating change and the awards as a collection. The confirm action runs once: it adds the
 * rating to the account, grants each award in order and then returns to the mode chooser.
 */
using System.Linq;
using Assets.game.commands;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.scenes.collection;
using Assets.game.views.collection;
using Assets.game.views.pvpGameResult;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.resources;
using DraneTro.Unity;

namespace Assets.game.scenes.pvpGameResult
{
    class PvpGameResultScene : SingleViewScene<PvpGameResultView, IPvpGameResult>
    {
        readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
        readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
        readonly IAccount m_account = Locator.Resolve<IAccount>();
        readonly PvpGameResultBundle m_bundle;

        public PvpGameResultScene(PvpGameResultBundle bundle)
        {
            m_bundle = bundle;
            SetHeader(new HeaderState { back = false, footer = false, gold = false, settings = false, ticket = false });
            CreateView(Defines.UI.PvpGameResult, CreatePvpGameResult());
        }

        protected override void OnBack()
        {
            //Ничего не делать
        }

        IPvpGameResult CreatePvpGameResult()
        {
            // Guards the confirm action so that repeated taps neither add the rating nor grant the
            // awards twice.
            var done = false;
            var rating = CreateRating();
            
            return new PvpGameResult(
                Atom.Func(() => $"{m_bundle.position}е Место!"),
                Atom.Value(m_bundle.isWin),
                rating,
                CreateBackpack(),
                () =>
                {
                    if (done) return;
                    done = true;

                    // The steps run in sequence: the account rating is added first, then the award
                    // commands one by one, and only then is the chooser opened.
                    Future
                        .Value()
                        .Then(() => m_account.AddRating(m_bundle.rating))
                        .Then(() => Future.ForEach(m_bundle.awards, award => new GrantAwardCommand(award).Execute()))
                        .Then(() => router.OpenPvpChooseMode());
                });
        }

        private IAtom<string> CreateRating()
        {
            // Rating 15 gives "+15" and 0 gives "0". A negative value gets its sign from the
            // format string after Abs, so -5 gives "-5" rather than "--5".
            string format = m_bundle.rating > 0 ? "+{0}" : m_bundle.rating < 0 ? "-{0}" : "{0}";
            return Atom.Value(string.Format(format, System.Math.Abs(m_bundle.rating)));
        }

        private ICollectionViewModel CreateBackpack()
        {
            return new CollectionViewModel(
                new AtomPull<IHasKey[]>(() =>
                {
                    // Each award becomes one cell; the list is built when the pull atom is read.
                    var items = m_bundle.awards.Select<AwardDef, IHasKey>(award =>
                    {
                        // Gold and ticket awards are shown as currencies.
                        if (award.type == AwardType.Ticket || award.type == AwardType.Gold)
                        {
                            return new CollectionCurrencyViewModel(award.type.ToString())
                            {
                                amount = Atom.Value(award.amount),
                                type = Atom.Value(award.type == AwardType.Ticket ? "ticket" : "gold")
                            };
                        }

                        // Every other award type is resolved through the item repo and shown as a
                        // knife cell with a fixed empty state and no action.
                        var def = m_itemRepo.GetItem(award);
                        return new CollectionKnifeViewModel(
                            def.key,
                            Atom.Func(() => KnifeState.None),
                            Atom.Func(() => ""),
                            Atom.Func(() => ItemUtils.GetRarityKey(def.rarity)),
                            Atom.Func(() => m_resources.LoadSprite(def.icon)),
                            Atom.Func(() => string.Empty),
                            () => { });
                    });

                    return items.ToArray();
                }),
                CollectionItemViewResolver.Instance);
        }
    }


}

/*
 * Shows the player's collection as three lists (knives, characters and boxes), each drawn from the
 * account and the item repository. For each category, one atom gives the owned items in the
 * reverse of the account's order, and another gives the repository items that are marked visible
 * in the collection but not yet owned. Each list model joins the owned items before the unowned
 * ones and turns each def into a clickable item through the base class. A resolver maps each item
 * model's interface to the UI view it is shown with.
 */
using System;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.views.collection;
using DraneTro.Async;
using UnityEngine;
using DraneTro.Arch.View;
using DraneTro.Unity;

namespace Assets.game.scenes.collection
{
    internal class CollectionScene : BaseItemCollectionScene<Assets.game.views.collection.CollectionView, ICollection>
    {
        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();

        private IAtom<System.Collections.Generic.IEnumerable<ItemDef>> m_revealedKnives;
        private IAtom<System.Collections.Generic.IEnumerable<ItemDef>> m_hiddenKnives;
        private IAtom<System.Collections.Generic.IEnumerable<ItemDef>> m_revealedCharacters;
        private IAtom<System.Collections.Generic.IEnumerable<ItemDef>> m_hiddenCharacters;
        private IAtom<System.Collections.Generic.IEnumerable<ItemDef>> m_revealedBoxes;
        private IAtom<System.Collections.Generic.IEnumerable<ItemDef>> m_hiddenBoxes;
        private Action onChoice;

        /// <summary>
        /// The atoms are assigned before CreateView, which receives the model whose list functions
        /// read them.
        /// </summary>
        public CollectionScene(Action onChoice, Transform parent = null)
        {
            this.onChoice = onChoice;
            
            m_revealedKnives = Atom.Func(() => m_account.knives.value.Reverse().Select(o => m_itemRepo.GetKnife(o)));
            // Leaves out items with visibleInCollection false unless the account owns them,
            // because the owned list does not apply that filter.
            m_hiddenKnives = Atom.Func(() => m_itemRepo.GetKnives().Where(o => o.visibleInCollection).Where(o => !m_account.HasKnife(o.key)));
            
            m_revealedCharacters = Atom.Func(() => m_account.characters.value.Reverse().Select(o => m_itemRepo.GetCharacter(o)));
            m_hiddenCharacters = Atom.Func(() => m_itemRepo.GetCharacters().Where(o => o.visibleInCollection).Where(o => !m_account.HasCharacter(o.key)));
            
            m_revealedBoxes = Atom.Func(() => m_account.boxes.value.Reverse().Select(o => m_itemRepo.GetBox(o)));
            m_hiddenBoxes = Atom.Func(() => m_itemRepo.GetBoxes().Where(o => o.visibleInCollection).Where(o => !m_account.HasBox(o.key)));

            SetHeader(new HeaderState
            {
                back = false,
                gold = true,
                ticket = true,
                settings = true,
                footer = true
            });
            
            CreateView(Defines.UI.Collection, CreateCollectionModel(), parent);
        }

        
        /// <summary>
        /// Adds onChoice as a step that runs once the base purchase future completes.
        /// </summary>
        protected override Future TryToBuyItem(ItemDef def, AwardDef award, Action onClick)
        {
            return base.TryToBuyItem(def, award, onClick)
                .WhenComplete(() => onChoice());
        }

        private ICollection CreateCollectionModel()
        {
            // Builds the knife, character and box lists, with null as the fourth argument.
            return new Collection(
                CreateKnives(),
                CreateCharacters(),
                CreateBoxes(),
                null);
        }
        
        
        private ICollectionViewModel CreateKnives()
        {
            // Union places the owned knives first and drops any def that appears in both
            // sequences, so an item is listed only once.
            return Cached("Knives", () => new CollectionViewModel(() => m_revealedKnives.value.Union(m_hiddenKnives.value).Select(def => CreateKnife(def, onChoice)).ToArray(),
                CollectionItemViewResolver.Instance));
        }

        /// <summary>
        /// Overridden with an empty body, so pausing this scene runs nothing.
        /// </summary>
        protected override void OnPause()
        {
        }

        private ICollectionViewModel CreateCharacters()
        {
            return Cached("Characters", () => new CollectionViewModel(() => m_revealedCharacters.value.Union(m_hiddenCharacters.value).Select(def => CreateCharacter(def, onChoice)).ToArray(),
                CollectionItemViewResolver.Instance));
        }
        
        private ICollectionViewModel CreateBoxes()
        {
            return Cached("Boxes", () => new CollectionViewModel(() => m_revealedBoxes.value.Union(m_hiddenBoxes.value).Select(def => CreateBox(def, onChoice)).ToArray(),
                CollectionItemViewResolver.Instance));
        }
    }

    internal class CollectionItemViewResolver : IViewResolver
    {
        public static readonly IViewResolver Instance = new CollectionItemViewResolver();
        
        public CollectionItemViewResolver() { }
        
        /// <summary>
        /// Checks the interfaces in order and returns the first match, so a model that implements
        /// more than one maps to the earliest; a model matching none resolves to null.
        /// </summary>
        public string Resolve(IHasKey model)
        {
            if (model is ICollectionKnifeViewModel) return Defines.UI.CollectionItem;
            if (model is ICollectionCurrencyViewModel) return Defines.UI.CollectionCurrency;
            if (model is ICollectionBonusViewModel) return Defines.UI.CollectionReward;
            
            return null;
        }
    }
}

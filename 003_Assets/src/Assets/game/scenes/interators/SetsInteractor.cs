/*
 * Exposes reactive state for item sets: whether the account owns every item of a set, whether the
 * set has been grabbed, and how many owned sets are still ungrabbed. Atoms per set are created
 * lazily and memoized by set key, so repeated queries return the same atom. newItemSets reuses
 * those memoized collected atoms when counting.
 */
using System;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.itemsSetsRepo;
using Assets.game.model.itemSet;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes.interators
{
    public class SetsInteractor
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly ItemSetsRepo itemSetsRepo = Locator.Resolve<ItemSetsRepo>();
        public SetsInteractor()
        {
            newItemSets = Atom.Func(() =>
            {
                // Counts fully collected sets minus grabbed ones, clamped at zero. For example, 5
                // collected and 3 grabbed gives 2, while 2 collected and 3 grabbed gives 0 rather
                // than -1.
                var itemsSetsAvailable = itemSetsRepo.GetItemsSets().Count(o => IsCollected(o).value);
                var itemsSetsGrabbed = m_account.grabbedSets.value.Length;
                return Math.Max(0,itemsSetsAvailable - itemsSetsGrabbed);
            });
        }

        public IAtom<int> newItemSets { get; private set; }
        
        public IAtom<bool> IsCollected(string itemSet)
        {
            var itemSetDef = itemSetsRepo.GetItemSet(itemSet);
            return IsCollected(itemSetDef);
        }

        public IAtom<bool> IsCollected(ItemSetDef itemSetDef)
        {
            IAtom<bool> atom;
            // The cache is keyed by set key, so the first ItemSetDef seen for a key is the one
            // that key's atom keeps reading from.
            if (!m_collectedAtoms.TryGetValue(itemSetDef.key, out atom))
            {
                m_collectedAtoms.Add(itemSetDef.key, atom = Atom.Func(() =>
                    itemSetDef.items.All(k =>
                    {
                        // An item whose type is none of the three handled cases makes the
                        // evaluation throw ArgumentException.
                        switch (k.type)
                        {
                            case ItemSetType.KNIFE:
                                return m_account.HasKnife(k.key);

                            case ItemSetType.BOX:
                                return m_account.HasBox(k.key);

                            case ItemSetType.CHAR:
                                return m_account.HasCharacter(k.key);
                        }

                        throw new ArgumentException();
                    })
                ));
            }

            return atom;
        }

        public IAtom<bool> IsGrabbed(ItemSetDef itemSetDef)
        {
            return IsGrabbed(itemSetDef.key);
        }
        
        public IAtom<bool> IsGrabbed(string itemSet)
        {
            IAtom<bool> atom;
            // Any string is accepted and cached, including keys that no repo set has.
            if (!m_grabbedAtoms.TryGetValue(itemSet, out atom))
            {
                m_grabbedAtoms.Add(itemSet, atom = Atom.Func(() => m_account.grabbedSets.value.Contains(itemSet)));
            }

            return atom;
        }

        private readonly System.Collections.Generic.Dictionary<string, IAtom<bool>> m_collectedAtoms =
            new System.Collections.Generic.Dictionary<string, IAtom<bool>>();

        private readonly System.Collections.Generic.Dictionary<string, IAtom<bool>> m_grabbedAtoms =
            new System.Collections.Generic.Dictionary<string, IAtom<bool>>();
    }
}

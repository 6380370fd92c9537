using System;
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.collection
{
  /// <summary>
  /// page 0 shows knives, 1 characters and 2 boxes.
  /// </summary>
  public interface ICollection
  {
    int page { get; set; }
    ICollectionViewModel knives { get; }
    ICollectionViewModel characters { get; }
    ICollectionViewModel boxes { get; }
  }

  public interface ICollectionKnifeViewModel : IHasKey
  {
    IAtom<KnifeState> state { get; }
    IAtom<string> price { get; }
    IAtom<string> rarity { get; }
    IAtom<Sprite> sprite { get; }
    IAtom<string> requirement { get; }
    Action onTap { get; }
  }

  public interface ICollectionBonusViewModel : IHasKey
  {
    IAtom<bool> revealed { get; }
    void OnGrabClick();
    void OnInfoClick();
  }

  /// <summary>
  /// type is "gold" or "ticket".
  /// </summary>
  public interface ICollectionCurrencyViewModel : IHasKey
  {
    IAtom<int> amount { get; }
    IAtom<string> type { get; }
  }

  public interface ICollectionLevelViewModel : IHasKey
  {
    IAtom<Sprite> preview { get; }
    IAtom<bool> revealed { get; }
    IAtom<bool> active { get; }
    IAtom<bool> isNew { get; }
    IAtom<string> requirement { get; }
    void OnSelectClick();
  }

  /// <summary>
  /// None is an item shown without a state, as in a backpack; the Locked states show the lock.
  /// </summary>
  public enum KnifeState
  {
    None,
    Active,
    Revealed,
    LockedBuy,
    LockedAdsBuy,
    LockedRequirement
  }
}

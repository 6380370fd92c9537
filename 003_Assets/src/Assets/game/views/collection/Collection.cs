/*
 * Groups the three collection tab view models (knives, characters, boxes) with the selected page
 * index, which is held in a mutable atom that the page property reads and writes.
 */
using DraneTro.Arch;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Tweens;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
  public class Collection : ICollection
  {
    readonly IMutableAtom<int> m_page;

    public int page
    {
      get {
        return m_page.value;
      }
      set {
        m_page.value = value;
      }
    }

    public ICollectionViewModel knives { get; private set; }
    public ICollectionViewModel characters { get; private set; }
    public ICollectionViewModel boxes { get; private set; }

    /// <summary>
    /// Page source used when the constructor gets none: it returns the requested value when one is
    /// given and 0 otherwise.
    /// </summary>
    static readonly AtomPullWithRequest<int> DefaultPage = next => next.GetValueOrDefault(0);

    public Collection(ICollectionViewModel knives, ICollectionViewModel characters, ICollectionViewModel boxes, AtomPullWithRequest<int> page = null)
    {
      m_page = Atom.New(page ?? DefaultPage);
      this.knives = knives;
      this.characters = characters;
      this.boxes = boxes;
    }

  }
}

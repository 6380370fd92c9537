/*
 * Bonus cell of the collection screen. Awake wires the grab and info buttons to the view model.
 * Each Render shows either the grab group or the locked group, chosen from the revealed atom. The
 * view model forwards each click to its onGrabClick or onInfoClick action through TryInvoke.
 */
using System;
using DraneTro;
using DraneTro.Arch;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
  public sealed class CollectionBonusView : KeyedUIView<ICollectionBonusViewModel>
  {
    public Button m_grabButton;
    public Button m_infoButton;
    public GameObject m_grabGroup;
    public GameObject m_lockedGroup;

    protected override void Awake()
    {
      base.Awake();
      m_grabButton.onClick.AddListener(() => model.OnGrabClick());
      m_infoButton.onClick.AddListener(() => model.OnInfoClick());
    }

    protected override void Render()
    {
      base.Render();
      
      // The grab group and the locked group are mutually exclusive, and the grab button is
      // clickable only while revealed is true.
      bool revealed = model.revealed.value;
      
      m_grabGroup.SetActive(revealed);
      m_lockedGroup.SetActive(!revealed);
      m_grabButton.interactable = model.revealed.value;
    }
  }
  
  public class CollectionBonusViewModel : ViewModel, ICollectionBonusViewModel
  {
    public IAtom<bool> revealed { get; set; }
    public Action onGrabClick { get; set; }
    public Action onInfoClick { get; set; }

    public CollectionBonusViewModel(Key key) :
      base(key)
    {
    }

    public void OnGrabClick()
    {
      onGrabClick.TryInvoke();
    }

    public void OnInfoClick()
    {
      onInfoClick.TryInvoke();
    }
  }
}

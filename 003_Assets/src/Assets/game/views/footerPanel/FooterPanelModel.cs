/*
 * Model for the footer navigation bar. It exposes the notification atoms that FooterPanelView
 * reads, and it turns each button click into a TryInvoke of the matching settable action. Whoever
 * creates the model wires its behaviour by assigning those actions.
 */
using DraneTro;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.footerPanel
{
  public class FooterPanelModel : IFooterPaneModel
  {
    public IAtom<string> newSets { get; set; }
    
    /// <summary>
    /// canSpin is text, and the view shows the spin indicators while it is non-empty.
    /// </summary>
    public IAtom<string> canSpin { get; set; }
    
    public IAtom<bool> newBonus { get; set; }

    public System.Action onCollectionClick { get; set; }

    public System.Action onRouletteClick { get; set; }

    public System.Action onShopClick { get; set; }
    
    public System.Action onSetsClick { get; set; }
    
    public System.Action onPlayClick { get; set; }

    public void OnRouletteClick()
    {
      onRouletteClick.TryInvoke();
    }

    public void OnCollectionClick()
    {
      onCollectionClick.TryInvoke();
    }
    
    public void OnShopClick()
    {
      onShopClick.TryInvoke();
    }
    
    public void OnSetsClick()
    {
      onSetsClick.TryInvoke();
    }

    public void OnPlayClick()
    {
      onPlayClick.TryInvoke();
    }
  }
}

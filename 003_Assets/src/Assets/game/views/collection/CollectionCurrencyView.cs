/*
 * Shows a currency amount in the collection screen and switches between a gold icon and a ticket
 * icon based on the view model's type atom; the view model only carries the two atoms.
 */
using DraneTro.Arch;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
  public sealed class CollectionCurrencyView : KeyedUIView<ICollectionCurrencyViewModel>
  {
    [Header("Texts")]
    public TMP_Text m_amount;
    public GameObject m_gold;
    public GameObject m_ticket;

    public Button m_button;

    protected override void Render()
    {
      base.Render();
      m_amount.text = model.amount.value.ToString();

      // Type is compared with the literal strings "gold" and "ticket", so any other value hides
      // both icons.
      m_gold.SetActive(model.type.value == "gold");
      m_ticket.SetActive(model.type.value == "ticket");
    }
  }
  
  public class CollectionCurrencyViewModel : ViewModel, ICollectionCurrencyViewModel
  {
    public IAtom<int> amount { get; set; }
    public IAtom<string> type { get; set; }
    
    public CollectionCurrencyViewModel(Key key) :
      base(key)
    {
    }
  }
}

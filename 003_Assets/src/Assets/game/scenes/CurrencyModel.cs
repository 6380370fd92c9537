/*
 * Exposes one currency amount that can be frozen. While frozen, amount returns a snapshot taken at
 * FreezeAmount, and otherwise it follows the real amount atom passed in.
 */
using System;
using DraneTro.Async;
using Assets.game.views.currencies;
namespace Assets.game.scenes {
  internal class CurrencyModel : ICurrencyModel {

    IMutableAtom<bool> m_freezed = Atom.Value(false);
    IMutableAtom<int> m_displayAmount = Atom.Value(0);
    IMutableAtom<bool> m_visible = Atom.Value(true);
    IAtom<int> m_realAmount;

    public Action<string> onAddClick;

    /// <summary>
    /// The visible parameter overrides the field's initial true, so callers that omit it get a
    /// hidden currency.
    /// </summary>
    public CurrencyModel(string name, IAtom<int> amount, bool visible = false) {
      m_visible.value = visible;
      m_freezed.value = false;
      m_realAmount = amount;
      m_displayAmount.value = amount.value;
      this.name = name;
    }

    public string name { get; private set; }

    public bool visible {
      get { return m_visible.value; }
    }

    public int amount {
      get {
        // The derived atom is built through Atom.Of and kept in m_amountMem. Example: the real
        // amount is 100, FreezeAmount stores 100, and the real amount then becomes 150; amount
        // stays 100 until UpdateAmount clears the flag.
        return Atom.Of(ref m_amountMem, () => {
          return m_freezed.value ? m_displayAmount.value : m_realAmount.value;
        });
      }
    }

    public Action onParticleDestroyed { get; set; }
    public Action onParticlesStop { get; set; }

    public void FreezeAmount() {
      m_freezed.value = true;
      // The snapshot is taken at the moment of freezing, so a second FreezeAmount call replaces it
      // with the current real value.
      m_displayAmount.value = m_realAmount.value;
    }

    public void UpdateAmount() {
      m_freezed.value = false;
    }

    public void SetVisible(bool visible) {
      m_visible.value = visible;
    }

    public void OnAddClick() {
      // Passes this model's own name, for example "gold" or "ticket", so one handler can serve
      // several currencies.
      if (onAddClick != null) onAddClick(name);
    }

    IAtom<int> m_amountMem;
  }
}

/*
 * Shows the account's gold and ticket balances in the scene header, each wrapped in a
 * CurrencyModel that reads the account's live amount atom. It also holds atom flags for the back
 * button, the settings button and bad internet, which the view reads through getters.
 * FreezeAmounts and UpdateAmounts act on both currencies together, so a view can hold the shown
 * numbers steady while the account changes. Clicks go out through the public onBackClick and
 * onSettingsClick actions, which the owner sets.
 */
using System;
using account = Assets.game.logic.account;
using DraneTro;
using DraneTro.Async;
using DraneTro.Unity;
using Assets.game.views.currencies;

namespace Assets.game.scenes {
  internal class CurrenciesModel : ICurrenciesModel {

    /// <summary>
    /// Resolved while the field initializes, so IAccount must be registered with Locator before
    /// this model is constructed.
    /// </summary>
    readonly account.IAccount m_account = Locator.Resolve<account.IAccount>();

    CurrencyModel m_gold;
    CurrencyModel m_ticket;
    IMutableAtom<bool> m_backVisible = Atom.Value(false);
    IMutableAtom<bool> m_badInternet = Atom.Value(false);
    IMutableAtom<bool> m_settingsVisibility = Atom.Value(false);

    public Action onBackClick;
    public Action onSettingsClick;

    public CurrenciesModel(Action<string> onAddCurrency) {
      // The visible argument is left at its default of false, so both currencies start hidden
      // until SetGoldVisible or SetTicketVisible is called.
      m_gold = new CurrencyModel("gold", m_account.gold) {
      };
      // Only the ticket model gets onAddCurrency, and it is called with the name "ticket".
      m_ticket = new CurrencyModel("ticket", m_account.tickets) {
        onAddClick = onAddCurrency
      };
    }

    public ICurrencyModel gold {
      get { return m_gold; }
    }

    public ICurrencyModel ticket {
      get { return m_ticket; }
    }

    public bool backVisible {
      get { return m_backVisible.value; }
    }

    public bool badInternet {
      get { return m_badInternet.value; }
    }

    public bool settingsVisibility {
      get { return m_settingsVisibility.value; }
    }

    public void FreezeAmounts() {
      m_gold.FreezeAmount();
      m_ticket.FreezeAmount();
    }

    public void UpdateAmounts() {
      m_gold.UpdateAmount();
      m_ticket.UpdateAmount();
    }

    public void SetBackVisible(bool visible) {
      m_backVisible.value = visible;
    }

    public void SetSettingsVisible(bool visible) {
      m_settingsVisibility.value = visible;
    }

    public void SetTicketVisible(bool ticket) {
      m_ticket.SetVisible(ticket);
    }

    public void SetGoldVisible(bool gold) {
      m_gold.SetVisible(gold);
    }

    public void OnBackClick() {
      onBackClick.TryInvoke();
    }

    public void OnSettingsClick() {
      onSettingsClick.TryInvoke();
    }

  }
}

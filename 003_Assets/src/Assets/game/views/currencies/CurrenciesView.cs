/*
 * Top currency bar. It holds the gold and ticket CurrencyViews, back and settings buttons, a
 * bad-internet marker and a toast text. Render passes the gold and ticket sub-models into the
 * child views and toggles the other elements from the model's flags, while button clicks go back
 * to the model. Toast goes through the m_onToast UnityEvent, so other listeners can also hook it.
 * SimulateCurrency starts a particle burst on the matching child view.
 */
using System;
using System.Collections;
using DraneTro.Arch;
using DraneTro.Arch.View;
using DraneTro.Tweens;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.game.views.currencies
{
  public sealed class CurrenciesView : UIView<ICurrenciesModel>
  {
    [Serializable]
    public class ToastEvent : UnityEvent<string>
    {
    }

    public ToastEvent m_onToast = new ToastEvent();
    public Button m_backButton;
    public Button m_settingsButton;
    public CurrencyView m_goldView;
    public CurrencyView m_ticketView;
    public GameObject m_badInternet;
    public GameObject m_back;
    public TMP_Text m_toast;

    public CurrencyView gold
    {
      get { return m_goldView; }
    }

    public CurrencyView ticket
    {
      get { return m_ticketView; }
    }

    protected override void Awake()
    {
      base.Awake();

      m_backButton.onClick.AddListener(OnBackClick);
      m_settingsButton.onClick.AddListener(OnSettingsClick);
      m_onToast.AddListener(OnToast);
      m_toast.gameObject.SetActive(false);
    }

    protected override void Render()
    {
      base.Render();

      m_goldView.model = model.gold;
      m_ticketView.model = model.ticket;
      m_badInternet.SetActive(model.badInternet);

      // The shared background is shown while at least one of the two currencies is visible.
      m_back.SetActive(model.gold.visible || model.ticket.visible);

      m_backButton.gameObject.SetActive(model.backVisible);
      m_settingsButton.gameObject.SetActive(model.settingsVisibility);
    }

    public void Toast(string text)
    {
      m_onToast.Invoke(text);
    }

    private void OnToast(string text)
    {
      // A new toast cancels the pending hide coroutine, so the text stays for a full three seconds
      // after the most recent call.
      StopAllCoroutines();
      m_toast.text = text;
      m_toast.gameObject.SetActive(true);
      StartCoroutine(HideToast());
    }

    private IEnumerator HideToast()
    {
      // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the toast does not hide.
      yield return new WaitForSeconds(3);
      m_toast.gameObject.SetActive(false);
    }

    /// <summary>
    /// Item names other than "gold" and "ticket" are ignored. The position is read according to
    /// type by CurrencyView.Simulate.
    /// </summary>
    public void SimulateCurrency(string item, int amount, Vector3 position, CurrencyPositionType type = CurrencyPositionType.Legacy)
    {
      switch (item)
      {
        case "gold":
          m_goldView.Simulate(amount, position, type);
          break;
        case "ticket":
          m_ticketView.Simulate(amount, position, type);
          break;
      }
    }

    private void OnBackClick()
    {
      model.OnBackClick();
    }

    private void OnSettingsClick()
    {
      model.OnSettingsClick();
    }
  }
}

/*
 * Bottom navigation bar with five buttons and a Toggle highlight that slides horizontally under
 * the selected button. Awake records the button transforms in a fixed order that OnScroll uses,
 * and forwards clicks to the model. Start sizes the Toggle to the play button once layout has run.
 * Render fills the new-sets and spin texts and shows the notification groups when their strings
 * are non-empty or the bonus flag is set. Only one slide coroutine runs at a time.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DraneTro.Arch.View;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Assets.game.views.footerPanel
{
  public sealed class FooterPanelView : UIAnimatedView<IFooterPaneModel>
  {
    public RectTransform Toggle;
    
    [Header("Buttons")]
    public Button m_rouletteButton;
    public Button m_playButton;
    public Button m_collectionButton;
    public Button m_shopButton;
    public Button m_SetsButton;
    
    [Header("Texts")]
    public TMP_Text m_newSets;
    public TMP_Text m_spinCount;

    [Header("Notifications")]
    public GameObject[] m_newSetsGroup;
    public GameObject[] m_spinAnimRoot;
    public GameObject[] m_storeNewBonusGroup; 
    Coroutine m_toggleRoutine;

    List<RectTransform> buttonList = new List<RectTransform>();
    
    protected override void Awake()
    {
      base.Awake();

      // This order sets the OnScroll indices: 0 shop, 1 sets, 2 play, 3 collection, 4 roulette.
      buttonList.Add(m_shopButton.transform as RectTransform);
      buttonList.Add(m_SetsButton.transform as RectTransform);
      buttonList.Add(m_playButton.transform as RectTransform);
      buttonList.Add(m_collectionButton.transform as RectTransform);
      buttonList.Add(m_rouletteButton.transform as RectTransform);
      
      m_rouletteButton.onClick.AddListener(() => model.OnRouletteClick());
      m_collectionButton.onClick.AddListener(() => model.OnCollectionClick());
      m_shopButton.onClick.AddListener(() => model.OnShopClick());
      m_SetsButton.onClick.AddListener(() => model.OnSetsClick());
      m_playButton.onClick.AddListener(() => model.OnPlayClick());
    }
    protected override void Start()
    {
      base.Start();
      StartCoroutine(SizeToggleToPlayButton());
    }

    IEnumerator SizeToggleToPlayButton()
    {
      // Waiting until the end of the frame lets layout give the play button its final rect before
      // its size is copied.
      yield return new WaitForEndOfFrame();
      
      var rect = m_playButton.GetComponent<RectTransform>();
      Vector2 newSize = new Vector2(rect.rect.width, rect.rect.height);
      Toggle.sizeDelta = newSize;
    }
    
    /// <summary>
    /// Out-of-range indices are ignored. For example, OnScroll(2) slides the toggle under the play
    /// button.
    /// </summary>
    public void OnScroll(int index)
    {
      if (index >= 0 && index < buttonList.Count)
      {
        ToggleMoveTo(buttonList[index]);
      }
    }

    protected override void Render()
    {
      base.Render();

      m_newSets.text = model.newSets.value;
      // The groups are visible while newSets is a non-empty string, and a null or empty value
      // hides them.
      for(var i = 0; i < m_newSetsGroup.Length; i += 1)
        m_newSetsGroup[i].SetActive(!String.IsNullOrEmpty(model.newSets.value));
      
      m_spinCount.text = model.canSpin.value;
      for(var i = 0; i < m_spinAnimRoot.Length; i += 1)
        m_spinAnimRoot[i].SetActive(!String.IsNullOrEmpty(model.canSpin.value));

      for (var i = 0; i < m_storeNewBonusGroup.Length; ++i)
        m_storeNewBonusGroup[i].SetActive(model.newBonus.value);
    }

    void ToggleMoveTo(RectTransform rect)
    {
      // Stopping the running slide keeps two coroutines from pulling the Toggle toward different
      // buttons.
      if (m_toggleRoutine != null)
        StopCoroutine(m_toggleRoutine);

      m_toggleRoutine = StartCoroutine(toggleMoveTo(rect));
    }

    IEnumerator toggleMoveTo(RectTransform rect)
    {
      while (rect.localPosition != Toggle.localPosition)
      {
        // Only x is taken from the button, and the Toggle keeps its own y and z.
        Vector3 newpos = new Vector3(rect.localPosition.x, Toggle.localPosition.y, Toggle.localPosition.z);
        float velocity = 20f;
        // A Lerp factor of 20 × smoothDeltaTime covers about a third of the remaining distance per
        // frame at 60 fps (20 × 0.0167 ≈ 0.33), which gives an ease-out slide.
        Toggle.localPosition = Vector3.Lerp(Toggle.localPosition, newpos, velocity * Time.smoothDeltaTime);
        yield return null;
      }
    }
  }
}

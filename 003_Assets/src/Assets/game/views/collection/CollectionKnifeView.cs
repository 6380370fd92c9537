/*
 * Renders one knife cell of the collection from a view model made of atoms (state, price, rarity,
 * sprite, requirement) plus a tap action. Render derives everything from the KnifeState: the lock
 * overlay, the greyed background variant, which price text is filled, whether the button is
 * clickable, and which state root is shown. The optional references are null-checked so a prefab
 * can leave them empty, while m_image, m_button, m_price, m_adsPrice and m_lockRoot are used
 * without checks.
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
  public sealed class CollectionKnifeView : KeyedUIView<ICollectionKnifeViewModel>
  {
    [Header("Images")]
    public Image m_image;
    public ImageSet m_bgImageSet;

    [Header("Buttons")]
    public Button m_button;

    [Header("Texts")]
    public TMP_Text m_price;
    public TMP_Text m_adsPrice;
    public TMP_Text m_requirementText;

    [Header("Roots")]
    public GameObject m_activeRoot;
    public GameObject m_revealedRoot;
    public GameObject m_buyRoot;
    public GameObject m_adsBuyRoot;
    public GameObject m_requirementRoot;
    public GameObject m_lockRoot;

    public Vector2 size => rectTransform.sizeDelta;

    protected override void Awake()
    {
      base.Awake();

      // The tap action is read from the model when the click happens, so the model bound at that
      // moment is the one that handles it.
      m_button.onClick.AddListener(() => model.onTap.TryInvoke());
    }

    protected override void Render()
    {
      base.Render();

      m_image.sprite = model.sprite.value;

      var rarity = model.rarity.value;
      var state = model.state.value;

      // Only the three Locked* states count as locked. Active and Revealed cells are unlocked.
      var isLocked = state == KnifeState.LockedBuy
                     || state == KnifeState.LockedAdsBuy
                     || state == KnifeState.LockedRequirement;

      // Locked cells use the greyed background key, so a rarity of "epic" selects "epic_g" in the
      // image set.
      if (isLocked)
        rarity += "_g";

      m_lockRoot.SetActive(isLocked);
      if (m_bgImageSet)
        m_bgImageSet.SetImage(rarity);

      // The one price string fills the normal price text in LockedBuy and the ads price text in
      // LockedAdsBuy. Both texts are cleared in every other state.
      m_price.text = state == KnifeState.LockedBuy ? model.price.value : string.Empty;
      m_adsPrice.text = state == KnifeState.LockedAdsBuy ? model.price.value : string.Empty;
      
      // Active and LockedRequirement cells cannot be clicked, so onTap fires only for revealed or
      // purchasable knives.
      m_button.interactable = state == KnifeState.Revealed ||
                              state == KnifeState.LockedBuy ||
                              state == KnifeState.LockedAdsBuy;
      // Each root matches exactly one state, so at most one of them is visible at a time.
      if (m_activeRoot)
        m_activeRoot.SetActive(state == KnifeState.Active);
      if (m_revealedRoot)
        m_revealedRoot.SetActive(state == KnifeState.Revealed);
      if (m_buyRoot)
        m_buyRoot.SetActive(state == KnifeState.LockedBuy);
      if (m_adsBuyRoot)
        m_adsBuyRoot.SetActive(state == KnifeState.LockedAdsBuy);
      if (m_requirementRoot)
        m_requirementRoot.SetActive(state == KnifeState.LockedRequirement);

      // The requirement text is filled only in LockedRequirement and is cleared in every other
      // state.
      if (m_requirementText)
        m_requirementText.text = state == KnifeState.LockedRequirement ? model.requirement.value : string.Empty;
    }
  }

  /// <summary>
  /// All atoms and the tap action are passed in at construction and have private setters, so a
  /// cell's bindings do not change afterwards.
  /// </summary>
  public class CollectionKnifeViewModel : ViewModel, ICollectionKnifeViewModel
  {
    public IAtom<KnifeState> state { get; private set; }
    public IAtom<string> price { get; private set; }
    public IAtom<string> rarity { get; private set; }
    public IAtom<Sprite> sprite { get; private set; }
    public IAtom<string> requirement { get; private set; }

    public Action onTap { get; private set; }

    public CollectionKnifeViewModel(Key key, IAtom<KnifeState> state, IAtom<string> price, 
      IAtom<string> rarity, IAtom<Sprite> sprite, IAtom<string> requirement, Action onTap) :
      base(key)
    {
      this.state = state;
      this.price = price;
      this.rarity = rarity;
      this.sprite = sprite;
      this.requirement = requirement;
      this.onTap = onTap;
    }
  }
}

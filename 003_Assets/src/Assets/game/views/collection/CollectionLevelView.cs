/*
 * Renders one level cell of the collection from the preview, revealed, active, isNew and
 * requirement atoms, and forwards the select button to the view model's onSelectClick. The
 * background always uses the "common" key, and it is greyed when the level is neither revealed nor
 * active.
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
  public sealed class CollectionLevelView : KeyedUIView<ICollectionLevelViewModel>
  {
    [NotNull]
    public ImageSet m_bgImageSet;
    [NotNull]
    public Image m_previewImage;
    public TMP_Text m_revealed;

    [Header("Buttons")]
    public Button m_selectButton;

    public GameObject m_newLabel;

    public GameObject m_lockRoot;

    public TMP_Text m_requirementText;

    protected override void Awake()
    {
      base.Awake();

      if (m_selectButton)
        m_selectButton.onClick.AddListener(() => model.OnSelectClick());
    }

    protected override void Render()
    {
      base.Render();

      m_previewImage.sprite = model.preview.value;

      // Unlike knives, levels ignore rarity: a locked level shows "common_g" and every other level
      // shows "common".
      var rarity = "common";
      // An active level counts as unlocked even when revealed is false.
      var isLocked = !model.revealed.value && !model.active.value;
      if (isLocked)
        rarity += "_g";

      if (m_lockRoot)
        m_lockRoot.SetActive(isLocked);
      
      if (m_bgImageSet)
        m_bgImageSet.SetImage(rarity);

      if (m_newLabel)
        m_newLabel.SetActive(model.isNew.value);

      var revealed = model.revealed.value;
      var isActive = model.active.value;

      // The select button appears only for a level that is revealed but not active.
      if (m_selectButton)
        m_selectButton.gameObject.SetActive(revealed && !isActive);
      // The revealed label replaces the select button when the level is active. If the prefab has
      // no select button, the label shows for every revealed level.
      if (m_revealed)
        m_revealed.gameObject.SetActive(revealed && (isActive || !m_selectButton));

      // The requirement text is shown only while the level is not revealed, whatever the active
      // flag says.
      if (m_requirementText)
        m_requirementText.text = revealed ? string.Empty : model.requirement.value;
    }
  }

  public class CollectionLevelViewModel : ViewModel, ICollectionLevelViewModel
  {
    public IAtom<Sprite> preview { get; set; }
    public IAtom<bool> revealed { get; set; }
    public IAtom<bool> active { get; set; }
    public IAtom<bool> isNew { get; set; }
    public IAtom<string> requirement { get; set; }

    public Action onSelectClick { get; set; }

    public CollectionLevelViewModel(Key key) : 
      base(key)
    {
    }
    
    public void OnSelectClick()
    {
      onSelectClick.TryInvoke();
    }
  }
}

/*
 * Chest popup with a title and an unlock button. The click goes to the view model, which runs the
 * onUnlock action it was built with. unlockPoint exposes the button's world position.
 */
using System;
using DraneTro;
using DraneTro.Arch;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.game
{
  public sealed class GameChestView : UIAnimatedView<IGameChestViewModel>, IGameChestView
  {
    public TMP_Text m_titleText;
    public Button m_unlockButton;

    /// <summary>
    /// This is read from the button's transform on every access, so it follows the button if it
    /// moves.
    /// </summary>
    public Vector3 unlockPoint => m_unlockButton.transform.position;
    
    protected override void Awake()
    {
      base.Awake();
      
      m_unlockButton.onClick.AddListener(() => model.OnUnlockClick());
    }

    protected override void Render()
    {
      base.Render();

      m_titleText.text = model.title.value;
    }
  }
  
  public class GameChestViewModel : IGameChestViewModel
  {
    public IAtom<string> title { get; private set; }
    public Action onUnlock { get; private set; }

    /// <summary>
    /// Title and onUnlock are both fixed at construction and have private setters.
    /// </summary>
    public GameChestViewModel(IAtom<string> title, Action onUnlock)
    {
      this.title = title;
      this.onUnlock = onUnlock;
    }

    public void OnUnlockClick()
    {
      onUnlock.TryInvoke();
    }
  }
}

/*
 * Declares an animated door view bound to a view model type that holds no data; the view adds
 * nothing of its own to UIAnimatedView.
 */
using DraneTro.Arch;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DraneTro.Arch.View;

namespace Assets.game.views.game
{
  public sealed class GameDoorView : UIAnimatedView<GameDoorViewModel>
  {
  }

  public class GameDoorViewModel
  {
  }
}

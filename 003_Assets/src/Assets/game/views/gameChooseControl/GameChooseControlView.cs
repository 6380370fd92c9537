/*
 * Control-choice screen with two buttons. Awake hooks each button to the matching model callback,
 * joystick or finger, and the model is read at click time.
 */
using DraneTro.Arch.View;
using DraneTro;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DraneTro.Localization;
using DraneTro.Async;
using DraneTro.Tweens;
using Assets.game.views.collection;

namespace Assets.game.views.gameChooseControl
{
	public class GameChooseControlView : UIAnimatedView<IGameChooseControl>
	{

        [Header("Buttons")]
        [SerializeField, NotNull]
        private Button m_joystickButton = null;
        [SerializeField, NotNull]
        private Button m_fingerButton = null;

		protected override void Awake()
		{
			base.Awake();

			m_joystickButton.onClick.AddListener(() => model.onJoystick.TryInvoke());
			m_fingerButton.onClick.AddListener(() => model.onFinger.TryInvoke());
		}
	}
}

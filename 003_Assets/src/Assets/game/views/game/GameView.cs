/*
 * Main in-game HUD. Render hands submodels to the gold, chest, query and joystick child views, and
 * Awake wires the settings, chest and jump buttons to model callbacks. Timer and star values are
 * pulled each frame from provider functions set by SetTime and SetStars. SetHeaderVisible fades
 * the header group in or out.
 */
using DraneTro.Arch.View;
using DraneTro;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DraneTro.Localization;
using DraneTro.Async;
using DraneTro.Tweens;
using System;
using Assets.game.views.currencies;

namespace Assets.game.views.game
{
	public sealed class GameView : UIAnimatedView<IGameViewModel>
	{
		public Button m_settingsButton;
		public Button m_chestButton;
		public Button m_jumpButton;
		public GameChestView m_chestView;
		public GameQueryView m_queryView;
		public CurrencyView m_goldView;
		public CanvasGroup m_header;
		public GameJoystickView m_joystickView;


		public CurrencyView gold { get { return m_goldView; } }
		public IGameChestView chest { get { return m_chestView; } }
		public IGameQueryView query { get { return m_queryView; } }
		public IGameJoystickView joystick { get { return m_joystickView; } }

		[Header("Timer")]
		public Slider m_timeSlider;

		private Func<float> m_timeFunc;

		public void SetCanJump(bool value) {
			m_jumpButton.interactable = value;
		}

		public TMP_Text m_stars;
		private int? m_prevStars = null;
		private Func<int> m_starsFunc;
		/// <summary>
		/// Drops the providers so Update stops polling for the old model until SetTime or SetStars
		/// is called again.
		/// </summary>
		protected override void WillModelReset()
		{
			base.WillModelReset();
			m_starsFunc = null;
			m_timeFunc = null;
		}

		protected override void Render()
		{
			base.Render();
			m_goldView.model = model.gold;
			m_chestView.model = model.chest;
			// The query view's content comes from GameQueryView.Show, so it only gets a plain
			// placeholder model.
			m_queryView.model = new object();
			m_joystickView.model = model.joystick;
		}

		protected override void Awake()
		{
			base.Awake();

			m_settingsButton.onClick.AddListener(() => model.onSettingsClick.TryInvoke());
			m_chestButton.onClick.AddListener(() => model.onBackpackClick.TryInvoke());
			m_jumpButton.onClick.AddListener(() => model.onJump.TryInvoke());
		}

		/// <summary>
		/// The slider is rewritten every frame. The star text is written only when the count
		/// changes; because m_prevStars starts null, the first poll always writes.
		/// </summary>
		private void Update()
		{
			if (m_timeFunc != null)
			{
				m_timeSlider.value = m_timeFunc();
			}
			if (m_starsFunc != null)
			{
				var stars = m_starsFunc();
				if (!m_prevStars.HasValue || m_prevStars.Value != stars)
				{
					m_prevStars = stars;
					m_stars.text = stars.ToString();
				}
			}
		}


		public void SetTime(Func<float> func)
		{
			m_timeFunc = func;
		}

		public void SetStars(Func<int> func)
		{
			m_starsFunc = func;
		}

		/// <summary>
		/// Passed by ref so the helper can swap in the new tween. The fade goes from the current
		/// alpha to 1 or 0 over 0.2 seconds.
		/// </summary>
		TweenBase m_headerTween = Tween.idle();
		public Future SetHeaderVisible(bool visible)
		{
			return gameObject.StartTweenAsFuture(
				Tween.fromTo(m_header.alpha, (visible)?1:0, 0.2f, null, v => m_header.alpha = v),
				ref m_headerTween);
		}
	}
}

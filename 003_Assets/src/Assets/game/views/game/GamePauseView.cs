/*
 * Pause screen view. Awake wires the resume, exit, replay and options buttons to the matching
 * model callbacks, and each Render passes the model's backpack to the horizontal collection view.
 */
using DraneTro.Arch.View;
using DraneTro;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Assets.game.views.collection;

namespace Assets.game.views.game
{
	public sealed class GamePauseView : UIAnimatedView<GamePauseViewModel>
	{
		public CollectionHorizontalItemsView m_backpackView;
		public Button m_controlButtonOptions;
		public Button m_resumeButton;
		public Button m_exitButton;
		public Button m_replayButton;

		protected override void Awake()
		{
			base.Awake();

			// These lambdas read model when clicked, not when wired, so they follow whatever model
			// is current.
			m_resumeButton.onClick.AddListener(() => model.onResume.TryInvoke());
			m_exitButton.onClick.AddListener(() => model.onExit.TryInvoke());
			m_replayButton.onClick.AddListener(() => model.onReplay.TryInvoke());
			m_controlButtonOptions.onClick.AddListener(() => model.onOptions.TryInvoke());
		}

		protected override void Render ()
		{
			base.Render ();
			m_backpackView.model = model.backpack;
		}
	}
}

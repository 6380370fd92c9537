/*
 * Lose screen view. Awake binds the relive, replay and quit buttons to the model's On* methods,
 * and Render shows the level number and passes the backpack to the collection view.
 */
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;
using Assets.game.views.collection;
using TMPro;

namespace Assets.game.views.gameLose
{
	public sealed class GameLoseView	: UIAnimatedView<IGameLose>
	{
		public TMP_Text m_levelNumText;
		public CollectionHorizontalItemsView m_backpack;
		public Button m_reliveButton;
		public Button m_replayButton;
		public Button m_quitButton;

		protected override void Awake()
		{
			base.Awake();

			m_reliveButton.onClick.AddListener(() => model.OnRelive());
			m_replayButton.onClick.AddListener(() => model.OnReplay());
			m_quitButton.onClick.AddListener(() => model.OnQuit());
		}

		protected override void Render()
		{
			base.Render();
			m_levelNumText.text = model.levelNum.value;
			m_backpack.model = model.backpack;
		}
	}
}

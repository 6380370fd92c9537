/*
 * Level info popup view. Awake wires the play button to the model, and Render fills each star
 * slot, the level number and the reward.
 */
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.levelInfo
{
	public sealed class LevelInfoView : UIAnimatedView<ILevelInfo>
	{
		public TMP_Text m_levelNumText;
		public LevelInfoStarView[] m_stars;
		public TMP_Text m_rewardText;
		public Button m_playButton;

		protected override void Awake()
		{
			base.Awake();

			m_playButton.onClick.AddListener(() => model.OnPlay());
		}

		protected override void Render()
		{
			base.Render();
			// The loop runs over the view's slots, so model.stars needs at least m_stars.Length
			// entries or indexing throws.
			for (int i = 0; i < m_stars.Length; i++)
				m_stars[i].model = model.stars[i];
			m_levelNumText.text = model.levelNum.value;
			m_rewardText.text = model.reward.value;
		}
	}
}

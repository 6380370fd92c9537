/*
 * Draws one star entry by lighting star images up to the count, toggling the locked and unlocked
 * roots, and showing the reward only while locked.
 */
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;

namespace Assets.game.views.levelInfo
{
	public sealed class LevelInfoStarView	: UIView<ILevelInfoStar>
	{

		public UnityEngine.UI.ImageSet[] m_stars;
		public GameObject m_lockedRoot;
		public GameObject m_unlockedRoot;
		public TMP_Text m_rewardText;

		protected override void Render ()
		{
			base.Render ();
			int star = model.star.value;
			// With star = 2 and three images, indexes 0 and 1 get "normal" and index 2 gets
			// "disabled".
			for (int i = 0; i < m_stars.Length; i++)
				m_stars [i].SetImage (star > i ? "normal" : "disabled");
			bool unlocked = model.unlocked.value;
			m_unlockedRoot.SetActive (unlocked);
			m_lockedRoot.SetActive(!unlocked);
			m_rewardText.text = unlocked ? string.Empty : model.reward.value;
		}
	}
}

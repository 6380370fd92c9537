/*
 * Locked chapter card. Awake binds the unlock button to the model, and Render enables that button
 * only when canUnlock is true. Render also passes the header and the two requirement models
 * (complete all levels, collect stars) to their child views.
 */
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.levelsMap.chapters
{
	public sealed class LM_LockedChapterView : KeyedUIView<ILMLockedChapter>
	{
		[Header("Header")]
		public LM_ChapterHeaderView m_headerView;

		[Header("Requirements")]
		public LM_ChapterLockView m_completeAllLevels;
		public LM_ChapterLockView m_collectStars;

		[Header("Buttons")]
		public Button m_unlockButton;

		protected override void Awake()
		{
			base.Awake();
			
			m_unlockButton.onClick.AddListener(() => model.OnUnlockClick());
		}

		protected override void Render()
		{
			base.Render();
			m_unlockButton.interactable = model.canUnlock.value;
			m_headerView.model = model.header;
			m_completeAllLevels.model = model.completeLevels;
			m_collectStars.model = model.collectStars;

		}
	}
}

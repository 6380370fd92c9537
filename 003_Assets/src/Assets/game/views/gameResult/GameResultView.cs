/*
 * Result screen view. DidModelSet pushes the star count into a shared int reference and hides two
 * canvas groups. Render then fills the texts, backpack, new-record marker and double-take
 * availability. Update fades the groups in on separate timers, and WillModelReset zeroes those
 * timers so the next model replays the fades. The take and double-take button positions are
 * exposed as world points.
 */
using DraneTro.Arch.View;
using DraneTro;
using UnityEngine;
using UnityEngine.UI;
using Assets.game.views.collection;
using TMPro;

namespace Assets.game.views.gameResult
{
	public sealed class GameResultView	: UIAnimatedView<IGameResult>
	{
		[Header("ShowDelayed")]
		public CanvasGroup m_backgroundContent;

		/// <summary>
		/// Time accumulated toward the background delay and fade.
		/// </summary>
		float m_fadeElapsed = 0f;
		float m_delayElapsed = 0f;

        [Header("ShowDarken")]
        public CanvasGroup m_darkenContent;
        float m_darkenFadeElapsed = 0f;
        float m_darkenDelayElapsed = 0f;

        [Header("Texts")]
        public TMP_Text m_levelNumText;
		public TMP_Text m_starsReward;
		public TMP_Text m_doubleTakeAmountText;

		[Header("Custom")]
		public DraneTro.Refs.IntReference m_starCount;
		public GameObject m_newRecordRoot;

		public CollectionHorizontalItemsView m_backpackView;


		[Header("Buttons")]
		public Button m_replayButton;
		public Button m_takeButton;
		public Button m_doubleTakeButton;

		/// <summary>
		/// The background appears after 4 seconds, fading over 0.5. The darken group waits 0.25
		/// seconds, then fades over 0.5.
		/// </summary>
		float m_fadeDuration = 0.5f;
		float m_fadeDelay = 4f;

        float m_darkenFadeDuration = 0.5f;
        float m_darkenFadeDelay = 0.25f;

        /// <summary>
        /// World positions of the take buttons, read each time from the button transforms.
        /// </summary>
        public Vector3 takePoint{ get { return m_takeButton.transform.position; } }
		public Vector3 doubleTakePoint{ get { return m_doubleTakeButton.transform.position; } }

		protected override void Awake()
		{
			base.Awake();

			m_takeButton.onClick.AddListener(()=>{ model.OnTake(); });
			m_doubleTakeButton.onClick.AddListener(()=>{ model.OnDoubleTake(); });
			m_replayButton.onClick.AddListener(()=>{ model.OnReplay(); });
		}

		protected override void DidModelSet ()
		{
			base.DidModelSet ();
			m_starCount.value = model.stars.value;
			m_backgroundContent.alpha = 0;
            m_darkenContent.alpha = 0;
        }

		/// <summary>
		/// Each group's alpha goes 0 to 1 once its delay passes. For example, 4.2 seconds in, the
		/// background alpha is 0.2 / 0.5 = 0.4. Elapsed time is capped at the duration, so alpha
		/// ends at exactly 1 and the branch stops running.
		/// </summary>
		void Update() {
			m_delayElapsed += Time.deltaTime;
			if (m_delayElapsed >= m_fadeDelay && m_fadeElapsed < m_fadeDuration) {
				m_fadeElapsed += Time.deltaTime;
				if (m_fadeElapsed >= m_fadeDuration) {
					m_fadeElapsed = m_fadeDuration;
				}
				m_backgroundContent.alpha = m_fadeElapsed / m_fadeDuration;
			}


            m_darkenDelayElapsed += Time.deltaTime;
            if (m_darkenDelayElapsed >= m_darkenFadeDelay && m_darkenFadeElapsed < m_darkenFadeDuration)
            {
                m_darkenFadeElapsed += Time.deltaTime;
                if (m_darkenFadeElapsed >= m_darkenFadeDuration) {
                    m_darkenFadeElapsed = m_darkenFadeDuration;
                }
                m_darkenContent.alpha = m_darkenFadeElapsed / m_darkenFadeDuration;
            }

        }

        /// <summary>
        /// Without this reset the delays would already be used up and the next model's content
        /// would show at once.
        /// </summary>
        protected override void WillModelReset ()
		{
			base.WillModelReset ();
			m_backgroundContent.alpha = 0;
			m_fadeElapsed = 0f;
			m_delayElapsed = 0f;

            m_darkenContent.alpha = 0;
            m_darkenFadeElapsed = 0f;
            m_darkenDelayElapsed = 0f;
        }

        protected override void Render()
		{
			base.Render();
			m_backpackView.model = model.backpack;
			m_levelNumText.text = model.levelNum.value;
			m_starsReward.text = model.starsReward.value;
			m_doubleTakeAmountText.text = model.doubleTakeReward.value;
			// The double-take button stays visible but is disabled when the model says it cannot
			// be used.
			m_doubleTakeButton.interactable = model.canDoubleTake.value;
			m_newRecordRoot.SetActive(model.newRecord.value);
            print("Render");
		}
	}
}

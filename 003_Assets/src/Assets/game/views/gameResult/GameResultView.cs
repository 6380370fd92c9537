using DraneTro.Arch.View;
using DraneTro;
using UnityEngine;
using UnityEngine.UI;
using Assets.game.views.collection;
using TMPro;

namespace Assets.game.views.gameResult
{
	/// <summary>
	/// Result screen; its background and darkening overlay fade in on timers after the model is
	/// set.
	/// </summary>
	public sealed class GameResultView	: UIAnimatedView<IGameResult>
	{
		[Header("ShowDelayed")]
		public CanvasGroup m_backgroundContent;

		float delayed = 0f;
		float startDelayed = 0f;

        [Header("ShowDarken")]
        public CanvasGroup m_darkenContent;
        float dark_delayed = 0f;
        float dark_startDelayed = 0f;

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

		float m_delayed = 0.5f;
		float m_startDelayed = 4f;

        float m_dark_delayed = 0.5f;
        float m_dark_startDelayed = 0.25f;

        public Vector3 takePoint{ get { return m_takeButton.transform.position; } }
		public Vector3 doubleTakePoint{ get { return m_doubleTakeButton.transform.position; } }

		protected override void Awake()
		{
			base.Awake();

			m_takeButton.onClick.AddListener(()=>{ model.OnTake(); });
			m_doubleTakeButton.onClick.AddListener(()=>{ model.OnDoubleTake(); });
			m_replayButton.onClick.AddListener(()=>{ model.OnReplay(); });
		}

		/// <summary>
		/// Both overlays start hidden when a model arrives; Update then fades them in.
		/// </summary>
		protected override void DidModelSet ()
		{
			base.DidModelSet ();
			// Star count is copied once here, not on re-render.
			m_starCount.value = model.stars.value;
			m_backgroundContent.alpha = 0;
            m_darkenContent.alpha = 0;
        }

		/// <summary>
		/// The background waits 4 s, then fades over 0.5 s; the darken overlay waits 0.25 s, then
		/// fades over 0.5 s.
		/// </summary>
		void Update() {
			startDelayed += Time.deltaTime;
			if (startDelayed >= m_startDelayed && delayed < m_delayed) {
				delayed += Time.deltaTime;
				if (delayed >= m_delayed) {
					// Clamped so alpha stops at exactly 1.
					delayed = m_delayed;
				}
				m_backgroundContent.alpha = delayed / m_delayed;
			}


            dark_startDelayed += Time.deltaTime;
            if (dark_startDelayed >= m_dark_startDelayed && dark_delayed < m_dark_delayed)
            {
                dark_delayed += Time.deltaTime;
                if (dark_delayed >= m_dark_delayed) {
                    dark_delayed = m_dark_delayed;
                }
                m_darkenContent.alpha = dark_delayed / m_dark_delayed;
            }

        }

        /// <summary>
        /// Resets timers so the next model restarts both fades from zero.
        /// </summary>
        protected override void WillModelReset ()
		{
			base.WillModelReset ();
			m_backgroundContent.alpha = 0;
			delayed = 0f;
			startDelayed = 0f;

            m_darkenContent.alpha = 0;
            dark_delayed = 0f;
            dark_startDelayed = 0f;
        }

        protected override void Render()
		{
			base.Render();
			m_backpackView.model = model.backpack;
			m_levelNumText.text = model.levelNum.value;
			m_starsReward.text = model.starsReward.value;
			m_doubleTakeAmountText.text = model.doubleTakeReward.value;
			m_doubleTakeButton.interactable = model.canDoubleTake.value;
			m_newRecordRoot.SetActive(model.newRecord.value);
            print("Render");
		}
	}
}

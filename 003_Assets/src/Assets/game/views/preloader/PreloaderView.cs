/*
 * Startup screen that switches between a loading panel with a progress slider and an auth panel
 * with two buttons. ShowAuth stores a one-shot callback and shows the auth panel. The play button
 * calls it with false and the auth button with true, and both then clear it, so further clicks do
 * nothing until ShowAuth runs again. ShowLoading returns to the loading panel, and SetAds toggles
 * an ads lock overlay.
 */
using System;
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.preloader {
	public sealed class PreloaderView : UIAnimatedView<IPreloaderViewModel> {
		public Slider     m_progress;

		public TMP_Text   m_versionText;

		public GameObject m_loadingRoot;

		public GameObject m_authRoot;

		public Button     m_playButton;

		public Button     m_authButton;

		public GameObject m_adsLock;
		
		public float      m_progressSpeed = 200;

		public string     m_versionFormat = "v{0}";

		private Action<bool> m_callback;

		protected override void Awake() {
			base.Awake();
			m_playButton.onClick.AddListener(() => {
				if (m_callback != null) {
					m_callback(false);
					m_callback = null;
				}
			});

			m_authButton.onClick.AddListener(() => {
				if (m_callback != null) {
					m_callback(true);
					m_callback = null;
				}
			});
		}

		protected override void DidModelSet() {
			base.DidModelSet();
			m_versionText.text = string.Format(m_versionFormat, Application.version);
		}

		private void Update() {
			if (model == null) {
				return;
			}
			// MoveTowards also eases downward when progress falls, unlike LoaderView, which jumps
			// down at once.
			m_progress.value = Mathf.MoveTowards(m_progress.value, model.progress.value, m_progressSpeed * Time.deltaTime);
		}

		public void ShowAuth(Action<bool> callback) {
			m_callback = callback;
			SetAuth(true);
		}

		public void ShowLoading() {
			SetAuth(false);
		}

		private void SetAuth(bool showAuth) {
			m_authRoot.SetActive(showAuth);
			m_loadingRoot.SetActive(!showAuth);
			// Every panel switch hides the ads lock, so SetAds(true) must come after ShowAuth or
			// ShowLoading to keep it visible.
			m_adsLock.SetActive(false);
		}

		public void SetAds(bool visible) {
			m_adsLock.SetActive(visible);
		}
	}
}

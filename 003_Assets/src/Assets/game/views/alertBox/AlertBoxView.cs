/*
 * Shows an alert with a title, a message and up to two buttons, and sends clicks back to the
 * model. Awake wires the close, positive and negative buttons once. Render copies the atom values
 * into the labels and hides a button's root when its model is null. AlertBoxModel and
 * AlertBoxButtonModel only store the actions, which OnClose and OnClick run through TryInvoke.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Assets.game.views.alertBox
{
	public class AlertBoxView : UIAnimatedView<IAlertBoxModel> {

		public Button m_closeButton;

		[Header("Texts")]
		public TMP_Text m_title;
		public TMP_Text m_message;

		[Header("Positive")]
		public GameObject m_positiveRoot;
		public Button m_positioveButton;
		public TMP_Text m_positiveText;

		[Header("Negative")]
		public GameObject m_negativeRoot;
		public Button m_negativeButton;
		public TMP_Text m_negativeText;

		protected override void Awake() {
			base.Awake ();

			// The listeners read model at click time, not when they are added, so a model assigned
			// after Awake is still the one called.
			m_closeButton.onClick.AddListener (() => {
				model.OnClose ();
			});

			m_positioveButton.onClick.AddListener (() => {
				model.positive.OnClick ();
			});

			m_negativeButton.onClick.AddListener (() => {
				model.negative.OnClick ();
			});
		}

		protected override void Render()
		{
			base.Render ();

			m_title.text = model.title.value;
			m_message.text = model.message.value;

			// A null button model hides its whole root. For example, with positive = null only the
			// negative button is shown.
			var hasPositive = model.positive != null;

			m_positiveRoot.SetActive (hasPositive);

			if (hasPositive) {
				m_positiveText.text = model.positive.text.value;
			}

			var hasNegative = model.negative != null;

			m_negativeRoot.SetActive (hasNegative);

			if (hasNegative) {
				m_negativeText.text = model.negative.text.value;
			}
		}
	}

	public class AlertBoxModel : IAlertBoxModel
	{
		public IAtom<string> message { get; set; }
		public IAlertBoxButtonModel negative { get; set; }
		public IAlertBoxButtonModel positive { get; set; }
		public IAtom<string> title { get; set; }
		public System.Action onClose { get; set; }

		public void OnClose()
		{
			onClose.TryInvoke ();
		}
	}

	public class AlertBoxButtonModel : IAlertBoxButtonModel
	{
		public IAtom<string> text { get; set; }
		public System.Action onClick { get; set; }

		public void OnClick()
		{
			onClick.TryInvoke ();
		}
	}
}

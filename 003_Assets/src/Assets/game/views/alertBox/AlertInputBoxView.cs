/*
 * Shows an alert with a title, a message, a sub-message, an optional positive button, an optional
 * negative button and a text field. Unlike AlertBoxView, it has no close button, and its model has
 * no callbacks of its own. Each edit in the field is written into the model's mutable input atom.
 * Render writes the atom back into the field.
 */
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Assets.game.views.alertBox
{
	public class AlertInputBoxView : UIAnimatedView<IAlertInputBoxModel> {
		[Header("Texts")]
		public TMP_Text m_title;
		public TMP_Text m_message;
		public TMP_Text m_subMessage;

		[Header("Positive")]
		public GameObject m_positiveRoot;
		public Button m_positioveButton;
		public TMP_Text m_positiveText;

		[Header("Negative")]
		public GameObject m_negativeRoot;
		public Button m_negativeButton;
		public TMP_Text m_negativeText;

		[Header("InputField")]
		public TMP_InputField m_inputField;

		protected override void Awake() {
			base.Awake ();

			m_positioveButton.onClick.AddListener (() => {
				model.positive.OnClick ();
			});

			m_negativeButton.onClick.AddListener (() => {
				model.negative.OnClick ();
			});

			// Each keystroke stores the field's full text in input.value, so the model always
			// holds the latest text.
			m_inputField.onValueChanged.AddListener ((text) => {
				model.input.value = text;
			});
		}

		protected override void Render()
		{
			base.Render ();

			m_title.text = model.title.value;
			m_message.text = model.message.value;
			m_subMessage.text = model.subMessage.value;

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

			var inputText = model.input.value;

			// The field is assigned only when its text differs. Otherwise a render that follows
			// the user's typing would rewrite the field, and setting text can raise
			// onValueChanged, which writes the atom again.
			if (m_inputField.text != inputText) {
				m_inputField.text = inputText;
			}
		}
	}

	public class AlertInputBoxModel : IAlertInputBoxModel
	{
		public IAtom<string> message { get; set; }
		public IAtom<string> subMessage { get; set; }
		public IAlertBoxButtonModel negative { get; set; }
		public IAlertBoxButtonModel positive { get; set; }
		public IAtom<string> title { get; set; }
		public IMutableAtom<string> input { get; set; }
	}
}

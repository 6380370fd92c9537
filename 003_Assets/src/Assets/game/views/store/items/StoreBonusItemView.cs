/*
 * Store bonus cell. When the model is ready, it shows the unlocked root and empty time text;
 * otherwise it shows the locked root and the model's time. The open button calls the model's Open.
 */
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.store.items
{
	public class StoreBonusItemView : KeyedUIView<IStoreBonusModel>
	{
		[Header("Texts"), SerializeField, NotNull]
		private TMP_Text m_timeText = null!;

		[Header("Buttons"), SerializeField, NotNull]
		private Button m_openButton = null!;

		[Header("Roots"), SerializeField, NotNull]
		private GameObject m_lockedRoot = null!;
		[SerializeField, NotNull]
		private GameObject m_unlockedRoot = null!;

		protected override void Awake()
		{
			base.Awake();
			m_openButton.onClick.AddListener(() => model.Open());
		}

		protected override void Render()
		{
			base.Render();

			var isReady = model.isReady;

			// When ready, the text is cleared so no earlier time stays visible.
			m_timeText.text = isReady ? string.Empty : model.time;
			
			m_lockedRoot.SetActive(!isReady);
			m_unlockedRoot.SetActive(isReady);
		}

		public override Vector2 CalcSize(IStoreBonusModel model) =>
			rectTransform.rect.size;
	}
}

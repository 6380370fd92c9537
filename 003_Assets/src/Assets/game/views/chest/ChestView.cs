/*
 * Shows a chest's items in a list and passes grab-button clicks to the model's onGrab action.
 * ChestModel fixes both values in its constructor.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.chest
{
	public class ChestView : UIAnimatedView<IChestModel> {

		public Assets.game.views.collection.CollectionHorizontalItemsView m_items;

		public Button m_grabButton;

		/// <summary>
		/// Exposes the grab button's world position for other code to read.
		/// </summary>
		public Vector3 grabPoint
		{
			get { return m_grabButton.transform.position; }
		}

		protected override void Awake()
		{
			base.Awake ();

			m_grabButton.onClick.AddListener (() => {
				model.onGrab.TryInvoke();
			});
		}

		protected override void Render()
		{
			base.Render ();

			// Every render reassigns the list's model, so a new items model is shown on the next
			// render.
			m_items.model = model.items;
		}
	}

	public class ChestModel : IChestModel
	{
		public ChestModel(ICollectionViewModel items, System.Action onGrab)
		{
			this.items = items;
			this.onGrab = onGrab;
		}

		public ICollectionViewModel items { get; private set; }
		public System.Action onGrab { get; private set; }
	}
}

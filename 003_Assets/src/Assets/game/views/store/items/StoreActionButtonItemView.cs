/*
 * Store list cell that passes the model's action to a nested text button view and reports its
 * current rect size as its list size.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Primitives;
using UnityEngine;

namespace Assets.game.views.store.items
{
	public class StoreActionButtonItemView : KeyedUIView<IActionButtonModel>
	{
		[SerializeField, NotNull]
		private TextButtonView m_action = null!;

		protected override void Render()
		{
			base.Render();
			m_action.model = model.action;
		}

		public override Vector2 CalcSize(IActionButtonModel model) =>
			rectTransform.rect.size;
	}
}

/*
 * Animated view that shows the model's items in a horizontal collection and exposes the world
 * position of m_image.
 */
using DraneTro;
using DraneTro.Arch.View;
using Assets.game.views.collection;
using UnityEngine;

namespace Assets.game.views.joystick
{
	public class JoystickView : UIAnimatedView<IJoystickModel>
	{
		public CollectionHorizontalItemsView m_items;
		public GameObject m_image;

		public Vector3 imagePoint{ get { return m_image.transform.position; } }

		protected override void Render ()
		{
			base.Render ();
			m_items.model = model.items;
		}
	}
}

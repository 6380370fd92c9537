/*
 * Hands the sets collection model to the scroll list on each render.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.sets
{
	public class SetsView : UIView<ISetsViewModel>
	{
		[UnityEngine.SerializeField]
		private SetsPanelsView m_setsView;

		protected override void Render()
		{
			m_setsView.model = model.Sets;
		}
	}
}

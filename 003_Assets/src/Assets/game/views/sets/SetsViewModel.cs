/*
 * Wraps the collection model for the sets list; it is set only by the constructor.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.sets
{
	public class SetsViewModel : ISetsViewModel
	{
		public SetsViewModel(ICollectionViewModel setsListModel)
		{
			Sets = setsListModel;
		}

		public ICollectionViewModel Sets { get; private set; }
	}
}

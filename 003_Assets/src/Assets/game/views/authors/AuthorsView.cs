/*
 * Declares an authors view and a model that add no members of their own.
 */
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.authors
{
	public sealed class AuthorsView : UIAnimatedView<IAuthorsViewModel> {

	}

	public class AuthorsViewModel : IAuthorsViewModel
	{
	}
}

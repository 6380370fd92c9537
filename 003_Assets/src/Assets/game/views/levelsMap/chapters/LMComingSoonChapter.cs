/*
 * Keyed view model for the coming-soon chapter. It only passes its key to the ViewModel base.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap.chapters
{
	public class LMComingSoonChapter : ViewModel, ILMComingSoonChapter
	{
		public LMComingSoonChapter(Key key) : base(key)
		{

		}
	}
}

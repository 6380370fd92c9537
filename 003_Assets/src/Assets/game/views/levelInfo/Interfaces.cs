using DraneTro.Async;

namespace Assets.game.views.levelInfo
{
	/// <summary>
	/// stars holds one tier per star view of the screen.
	/// </summary>
	public interface ILevelInfo
	{
		IAtom<string> levelNum { get; }
		ILevelInfoStar[] stars { get; }
		IAtom<string> reward { get; }
		void OnPlay();
	}

	public interface ILevelInfoStar
	{
		IAtom<int> star { get; }
		IAtom<bool> unlocked { get; }
		IAtom<string> reward { get; }
	}
}

/*
 * Model for one star row in the level info popup. It holds the star count, unlock state and reward
 * text atoms.
 */
using DraneTro.Async;
using DraneTro.Arch.View;

namespace Assets.game.views.levelInfo
{
	public class LevelInfoStar : ILevelInfoStar
	{
		public LevelInfoStar(IAtom<int> star,
			IAtom<bool> unlocked,
			IAtom<string> reward)
		{
			this.star = star;
			this.unlocked = unlocked;
			this.reward = reward;
		}

		public IAtom<int> star{ get; private set; }
		public IAtom<bool> unlocked{ get; private set; }
		public IAtom<string> reward{ get; private set; }
	}
}

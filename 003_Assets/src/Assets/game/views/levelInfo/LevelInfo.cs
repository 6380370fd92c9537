/*
 * Level info popup model. It holds the level number, per-star entries, reward text and a play
 * callback. OnPlay forwards the play button press to that callback.
 */
using DraneTro;
using DraneTro.Async;
using DraneTro.Arch.View;
using System;

namespace Assets.game.views.levelInfo
{
	public class LevelInfo :ILevelInfo
	{
		public LevelInfo(
			IAtom<string> levelNum, 
			ILevelInfoStar[] stars, 
			IAtom<string> reward,
			IAtom<bool> canDoubleTake,
			Action onPlay
		)
		{
			this.levelNum = levelNum;
			this.stars = stars;
			this.reward = reward;
			this.onPlay = onPlay;
		}

		public IAtom<string> levelNum{ get; private set; }

		public ILevelInfoStar[] stars{ get; private set; }

		public IAtom<string> reward{ get; private set; }

		public Action onPlay{ get; private set; }

		public void OnPlay()
		{
			onPlay.TryInvoke ();
		}
	}
}

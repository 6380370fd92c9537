/*
 * Lose screen model. It keeps the level number atom, the backpack collection and the relive,
 * replay and quit callbacks from construction. OnQuit, OnRelive and OnReplay forward a button
 * press to the matching callback through TryInvoke.
 */
using DraneTro;
using DraneTro.Async;
using DraneTro.Arch.View;
using System;

namespace Assets.game.views.gameLose
{
	public class GameLose : IGameLose
	{
		public GameLose(
			IAtom<string> levelNum,
			ICollectionViewModel backpack,
			Action onRelive,
			Action onReplay,
			Action onQuit
		)
		{
			this.levelNum = levelNum;
			this.backpack = backpack;
			this.onRelive = onRelive;
			this.onReplay = onReplay;
			this.onQuit = onQuit;
		}

		public IAtom<string> levelNum{ get; private set; }
		public ICollectionViewModel backpack{ get; private set; }
		public Action onRelive{ get; private set; }
		public Action onReplay{ get; private set; }
		public Action onQuit{ get; private set; }

		public void OnQuit()
		{
			onQuit.TryInvoke();
		}

		public void OnRelive()
		{
			onRelive.TryInvoke();
		}

		public void OnReplay()
		{
			onReplay.TryInvoke();
		}

	}
}

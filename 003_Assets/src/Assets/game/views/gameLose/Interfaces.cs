/*
 * Lose screen model: bound level number, backpack list, and relive, replay and quit handlers.
 */
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.gameLose
{
	public interface IGameLose
	{
		IAtom<string> levelNum { get; }
		ICollectionViewModel backpack { get; }
		void OnRelive();
		void OnReplay();
		void OnQuit();
	}
}

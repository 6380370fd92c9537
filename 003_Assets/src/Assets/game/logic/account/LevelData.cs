namespace Assets.game.logic.account {
/// <summary>
/// Best result of a level: stars and finish time in whole seconds.
/// </summary>
public class LevelData {
	public int stars;
	public int seconds;
}
}

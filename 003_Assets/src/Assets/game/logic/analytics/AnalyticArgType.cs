/*
 * Kinds of value an analytics argument can hold: integer or string.
 */
namespace Assets.game.logic.analytics {
public enum AnalyticArgType {
	Int,
	String
}
}

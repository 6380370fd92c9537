/*
 * A named analytics parameter holding an int or a string by type; GetValue returns the matching
 * field and throws on other types.
 */
using System;

namespace Assets.game.logic.analytics {
[Serializable]
public struct AnalyticArg {
	public string name;
	public AnalyticArgType type;
	public string stringValue;
	public int intValue;

	public object GetValue() {
		switch (type) {
		case AnalyticArgType.Int:
			return intValue;
		case AnalyticArgType.String:
			return stringValue;
		default:
			throw new Exception("Invalid type " + type);
		}
	}
}
}

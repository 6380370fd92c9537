/*
 * Sealed subclass of GridView for the levels map, with no members of its own.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Grids;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

namespace Assets.game.views.levelsMap {
	public sealed class LM_GridView : GridView {
	}
}

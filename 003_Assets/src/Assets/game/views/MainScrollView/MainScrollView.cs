/*
 * Holds inspector references to a horizontal scroll snap and its content parent, and adds no
 * behaviour.
 */
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI.Extensions;

namespace Assets.game.views.MainScrollView {
	public sealed class MainScrollView : UIView<IMainScrollModel> {
		public HorizontalScrollSnap ScrollSnap;
		public Transform ContentParent;

	}
}

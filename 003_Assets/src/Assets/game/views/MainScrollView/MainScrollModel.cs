/*
 * Empty implementation of IMainScrollModel, with no fields, properties or behaviour.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.MainScrollView {
	public class MainScrollModel : IMainScrollModel {
	}
}

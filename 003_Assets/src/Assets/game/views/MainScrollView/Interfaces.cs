/*
 * An empty marker interface for the main scroll's model.
 */
namespace Assets.game.views.MainScrollView {
	public interface IMainScrollModel {
	}
}

/*
 * Renders a store model by running the base render and then handing the model's grid sub-model to
 * the serialized StoreGridView.
 */
using DraneTro;
using DraneTro.Arch.View;
using UnityEngine;

namespace Assets.game.views.store
{
    public class StoreView : UIView<IStoreModel>
    {
        [SerializeField, NotNull] private StoreGridView m_grid;

        protected override void Render()
        {
            base.Render();
            m_grid.model = model.grid;
        }
    }
}

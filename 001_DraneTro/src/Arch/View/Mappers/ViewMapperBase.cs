using System;
using System.Collections.Generic;

namespace DraneTro.Arch.View.Mappers
{
    /// <summary>
    /// Keeps one view per rendered model. Each Render pairs the models with the views of the last
    /// one through AreModelsEquals; a model without a pair gets a new view, and a view left without
    /// a model is removed.
    /// </summary>
    public abstract class ViewMapperBase<TView, TViewModel> where TView : IView<TViewModel>
    {
        private List<KeyValuePair<TViewModel, TView>> m_items = new List<KeyValuePair<TViewModel, TView>>();

        protected abstract bool AreModelsEquals(ref TViewModel a, ref TViewModel b);
        protected abstract TView OnAdded(TViewModel model);
        protected abstract void OnRemoved(TView view);

        public void Render(IList<TViewModel> models, Action<TView, TViewModel> each)
        {
            Render(models, 0, models.Count, each);
        }

        /// <summary>
        /// Only models from start to start + count get views. Each is passed to the callback once,
        /// in array order, after its view holds it.
        /// </summary>
        public void Render(IList<TViewModel> models, int start, int count, Action<TView, TViewModel> each)
        {
            var old = m_items;
            m_items = new List<KeyValuePair<TViewModel, TView>>(count);
            for (int i = start; i < start + count; i++)
            {
                var model = models[i];
                int match = -1;
                for (int j = 0; j < old.Count && match < 0; j++)
                {
                    var oldModel = old[j].Key;
                    if (AreModelsEquals(ref oldModel, ref model))
                        match = j;
                }

                // A view shown or given its model here records the item's index as its ChildIndex,
                // which first-render animations stagger by.
                var prevChildIndex = ViewContext.ChildIndex;
                ViewContext.ChildIndex = i;
                TView view;
                if (match >= 0)
                {
                    view = old[match].Value;
                    old.RemoveAt(match);
                }
                else
                {
                    view = OnAdded(model);
                }
                view.model = model;
                ViewContext.ChildIndex = prevChildIndex;

                m_items.Add(new KeyValuePair<TViewModel, TView>(model, view));
                each(view, model);
            }

            foreach (var item in old)
                OnRemoved(item.Value);
        }
    }
}

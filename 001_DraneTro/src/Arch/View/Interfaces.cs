using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Arch.View
{
    public interface IHasKey
    {
        Key key { get; }
    }

    public interface IView
    {
        GameObject gameObject { get; }
        RectTransform rectTransform { get; }
        void SetModel(object model);
        void ResetModel();
        Future Show();
        Future Hide();
    }

    public interface IView<T> : IView
    {
        T model { get; set; }
        Vector2 CalcSize(T model);
    }

    /// <summary>
    /// A model that hears when a view takes or drops it; models without the hooks get empty ones.
    /// </summary>
    public interface IViewModel
    {
        void DidViewAttached()
        {
        }

        void DidViewDetached()
        {
        }
    }

    public interface ICollectionViewModel
    {
        IHasKey[] items { get; }
        IViewResolver resolver { get; }
    }

    /// <summary>
    /// An item whose visible is false is left out of a collection's items.
    /// </summary>
    public interface IHasVisibility
    {
        bool visible { get; }
    }

    public interface IWithScrollableItemsCount
    {
        int scrollableItemsCount { get; }
    }

    /// <summary>
    /// Returns the prefab path for a model, or null to fall back to the model's attributes.
    /// </summary>
    public interface IViewResolver
    {
        string Resolve(IHasKey viewModel);
    }

    public interface IAnimatedView
    {
    }
}

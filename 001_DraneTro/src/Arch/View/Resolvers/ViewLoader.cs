/*
 * Resolves a prefab name for a view model, trying the caller's resolver first and falling back to
 * the attribute-based default when there is no custom resolver or it returns null. It then loads
 * the view through one PrefabViewLoader shared by all callers, and throws if neither resolver
 * finds a name.
 */
namespace DraneTro.Arch.View.Resolvers
{
    public static class ViewLoader
    {
        private static PrefabViewLoader m_loader = new PrefabViewLoader();
        
        public static IView<IHasKey> Load(
            IHasKey viewModel, 
            IViewResolver customResolver = null)
        {
            string prefabName = null;
            if (customResolver != null)
            {
                prefabName = customResolver.Resolve(viewModel);
            }

            if (prefabName == null)
            {
                prefabName = DefaultViewResolver.Instance.Resolve(viewModel);
            }

            if (prefabName == null)
            {
                throw new System.Exception($"Failed to resolve view for '{viewModel.GetType().Name}'. Missing AttachViewAttribute?");
            }

            return m_loader.LoadView(prefabName);
        }
    }
}

/*
 * Base for scenes that own exactly one view. A subclass builds the view once through CreateView,
 * giving a prefab path and a view model. The scene's lifecycle hooks then drive it: OnPause hides
 * it, OnResume shows it, and OnDrop hides and drops it. The view getter throws until CreateView
 * has run, and a second CreateView call throws.
 */
namespace Assets.game.scenes {
    using DraneTro.Arch.View;
    using DraneTro.Unity;
    using System;
    using UnityEngine;

    abstract class SingleViewScene<TView, TViewModel> : AppSceneBase, ISceneWithView where TView : IView<TViewModel> {
        TView m_view;
        public TView view {
            get {
                if (m_view == null) throw new InvalidOperationException("Cannot assecc view until CreateView() call");
                return m_view;
            }
        }
        IView ISceneWithView.view {
            get {
                return view;
            }
        }

        protected SingleViewScene() {
        }

        protected void CreateView(string viewPrefabPath, TViewModel viewModel, Transform parent = null) {
            if (m_view != null) throw new InvalidOperationException("View already created");
            // The view is resolved inside ViewContext.FirstRenderScope, and Show is called only
            // after that scope is disposed.
            using (ViewContext.FirstRenderScope()){
                m_view = UIViews.Resolve<TView, TViewModel>(viewPrefabPath, viewModel, parent);
            }
            m_view.Show();
        }

        protected override void OnDrop() {
            base.OnDrop();
            m_view.HideAndDrop();
        }

        protected override void OnPause() {
            base.OnPause();
            m_view.Hide();
        }

        protected override void OnResume() {
            base.OnResume();
            m_view.Show();
        }
    }
}

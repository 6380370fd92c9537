/*
 * Base Unity UI component that holds one model, renders it through a reaction atom and keeps a
 * list of the child views that register while it renders. SetModel registers the view with its
 * render scope, which adds it as a child of the view rendering at that moment and snapshots
 * ViewContext. It then swaps the model, calling the IViewModel attach and detach hooks, and
 * renders right away only when the GameObject is active. RenderAction clears the child list,
 * enters the scope so views set during Render link to this one, then calls Render. ResetModel
 * unlinks the render atom and resets the children recursively. Show and Hide hand off to an
 * optional animation driver.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using DraneTro.Async;

namespace DraneTro.Arch.View
{
    public abstract class UIView<TModel> : UIBehaviour, IView<TModel>, IViewTreeElement, IView
    {
        /// <summary>
        /// Optional; when it is null, Show and Hide only toggle the GameObject's active state.
        /// </summary>
        [SerializeField] private ViewAnimationDriver m_animationDriver;

        /// <summary>
        /// This flag, not a null check on the model, tells whether a model is set, because after a
        /// reset the atom holds GetDefaultModel() instead.
        /// </summary>
        private bool m_hasModel;
        private ModelAtom m_model = new ModelAtom();
        /// <summary>
        /// Created lazily on the first SetModel and null until then, which is why OnEnable checks
        /// it before rendering.
        /// </summary>
        private ReactionAtom m_renderAtom;
        private readonly ViewRenderScope m_renderScope = new ViewRenderScope();
        /// <summary>
        /// Filled by views that register while this one renders and cleared at the start of each
        /// render, so ResetModel only reaches children from the latest render.
        /// </summary>
        private readonly List<IViewTreeElement> m_childrens = new List<IViewTreeElement>();

        protected UIView()
        {
        }

        public bool hasModel { get { return m_hasModel; } }

        /// <summary>
        /// Assigning null clears the model; for a non-nullable value-type TModel the null test is
        /// never true, so the setter always sets.
        /// </summary>
        public TModel model { get { return m_model.value; } set { if(value != null) SetModel(value); else ResetModel(); } }
        public RectTransform rectTransform { get { return (RectTransform) transform; } }
        /// <summary>
        /// A wrongly typed argument throws InvalidCastException here; null gets through the cast
        /// for reference types and then fails in SetModel.
        /// </summary>
        void IView.SetModel(object model) { SetModel((TModel) model); }
        private void SetModel(TModel model)
        {
            if (model == null) throw new ArgumentNullException("model");
            // Registering happens on every set, before the equality check, so the parent link and
            // the captured ViewContext reflect the latest call.
            m_renderScope.Register(this);

            if (m_hasModel)
            {
                // An equal model ends here, with no hooks and no render.
                if (model.Equals(m_model.GetNoLinked())) return;
                // WillModelUpdate runs while the old model is still stored, whereas DidModelSet
                // runs after the swap.
                WillModelUpdate(model);
                ChangeModelInternal(true, model);
            }
            else
            {
                ChangeModelInternal(true, model);
                DidModelSet();
            }
            
            if (m_renderAtom == null) m_renderAtom = new ReactionAtom(RenderAction);
            // While inactive the render is skipped and OnEnable catches up.
            if(isActiveAndEnabled && gameObject.activeSelf)
                UpdateRender();
        }
        
        private void ResetModel()
        {
            // Resetting an unset view is a no-op, so nested resets run the hooks at most once per
            // view.
            if (!m_hasModel) return;
            WillModelReset();
            // This view unlinks before its children are reset: its render reads their models, so a
            // child's reset would render it again and give that child its model back.
            UnlinkInternal();
            foreach (var child in m_childrens) child.ResetModel();
            ChangeModelInternal(false, GetDefaultModel());
        }
        
        void IView.ResetModel() { ResetModel(); }
        void IViewTreeElement.AddChild(IViewTreeElement view) { m_childrens.Add(view); }
        void IViewTreeElement.ResetModel() { ResetModel(); }
        private void UpdateRender() { m_renderAtom.Update(false); }

        /// <summary>
        /// Detaches the old model only if one was set and attaches the new one only when hasModel
        /// is true, so a reset detaches without attaching the default model.
        /// </summary>
        private void ChangeModelInternal(bool hasModel, TModel model)
        {
            if (m_hasModel)
            {
                var vm = m_model.value as IViewModel;
                if(vm != null)
                    vm.DidViewDetached();
            }
            m_hasModel = hasModel;
            m_model.value = model;
            if (m_hasModel)
            {
                var vm = m_model.value as IViewModel;
                if(vm != null)
                    vm.DidViewAttached();
            }
        }

        private void RenderAction()
        {
            using (m_renderScope.Enter(this))
            {
                m_childrens.Clear();
                if (!m_hasModel)
                {
                    // Reached if the atom runs again after the model was reset.
                    Debug.LogError("RenderAction invoked on view " + GetType().Name + " without model");
                    return;
                }
                Render();
            }
        }

        private void UnlinkInternal() { m_renderAtom.Unlink(); }

        /// <summary>
        /// The default ignores the model and returns the current rect size.
        /// </summary>
        public virtual Vector2 CalcSize(TModel model)
        {
            return rectTransform.rect.size;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Renders again on enable to pick up model changes made while the view was inactive.
            if(m_hasModel && m_renderAtom != null &&  isActiveAndEnabled && gameObject.activeSelf)
                UpdateRender();
        }

        protected virtual void DidModelSet() { }
        protected virtual void WillModelUpdate(TModel newModel) { }
        protected virtual void WillModelReset() { }
        protected virtual void Render() { }
        protected virtual TModel GetDefaultModel() { return default(TModel); }

        public virtual Future Show()
        {
            if (m_animationDriver != null)
                return m_animationDriver.Show(this);
            return Future.Sync(() => gameObject.SetActive(true));
        }

        public virtual Future Hide()
        {
            if(m_animationDriver != null)
                return m_animationDriver.Hide(this);
            return Future.Sync(() => gameObject.SetActive(false));
        }

        GameObject IView.gameObject { get { return gameObject; } }

        private class ModelAtom : ValueAtom<TModel>
        {
            public ModelAtom() : base(default(TModel)) { }
            public TModel GetNoLinked()
            {
                // Updates the atom and then reads the field directly; SetModel uses it for its
                // equality check instead of the value property.
                Update(false);
                return m_value;
            }
        }
    }
} 

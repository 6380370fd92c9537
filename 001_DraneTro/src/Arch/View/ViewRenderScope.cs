/*
 * Links a view to its render parent and scopes the static render context around its renders.
 * Register adds the view to the currently rendering element and snapshots ViewContext. Enter makes
 * the view current and installs that snapshot, and Dispose restores the earlier element and
 * context. Each view reuses one Scope object, so Enter must not run again before the matching
 * Dispose, or the saved previous values are overwritten.
 */
using System;

namespace DraneTro.Arch.View
{
    public class ViewRenderScope
    {
        private Scope m_scope = new Scope();

        public ViewRenderScope()
        {   
        }

        public void Register(IViewTreeElement self)
        {
            m_scope.Link(self);
        }
        
        public IDisposable Enter(IViewTreeElement self)
        {
            m_scope.Enter(self);
            // Returns the same Scope object every time, so entering allocates nothing.
            return m_scope;
        }

        private class Scope : IDisposable
        {
            private bool linkedFirstRender;
            private int linkedChildIndex;

            private IViewTreeElement prevElement;
            private bool prevFirstRender;
            private int prevChildIndex;

            public Scope() { }
            
            public void Link(IViewTreeElement self)
            {
                if(UIView.currentElement != null)
                    UIView.currentElement.AddChild(self);
                linkedFirstRender = ViewContext.FirstRender;
                linkedChildIndex = ViewContext.ChildIndex;
            }
            
            public void Enter(IViewTreeElement self)
            {
                prevElement = UIView.currentElement;
                UIView.currentElement = self;
                
                prevFirstRender = ViewContext.FirstRender;
                prevChildIndex = ViewContext.ChildIndex;
                ViewContext.FirstRender = linkedFirstRender;
                ViewContext.ChildIndex = linkedChildIndex;
            }

            public void Dispose()
            {
                // Clears the captured flag after the first render, so later renders run with
                // FirstRender false unless a new Register captures true.
                linkedFirstRender = false;
                ViewContext.FirstRender = prevFirstRender;
                ViewContext.ChildIndex = prevChildIndex;
                UIView.currentElement = prevElement;
            }
        }
    }
    
}

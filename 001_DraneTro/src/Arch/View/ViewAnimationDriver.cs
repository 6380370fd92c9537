/*
 * Component base for animating how a view appears; the default Show and Hide just toggle the
 * view's GameObject and return Future.Value(), and DisallowMultipleComponent keeps one per
 * GameObject.
 */
using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Arch.View
{
    [DisallowMultipleComponent]
    public abstract class ViewAnimationDriver : MonoBehaviour
    {
        protected ViewAnimationDriver()
        {
        }
        
        public virtual Future Show(IView view)
        {
            view.gameObject.SetActive(true);
            return Future.Value();
        }

        public virtual Future Hide(IView view)
        {
            view.gameObject.SetActive(false);
            return Future.Value();
        }
    }

}

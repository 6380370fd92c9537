/*
 * Static render context that views read while rendering. FirstRenderScope sets FirstRender to true
 * until the returned object is disposed and then restores the earlier value, so scopes can nest.
 */
using System;

namespace DraneTro.Arch.View
{
    public static class ViewContext
    {
        public static bool FirstRender;
        public static int ChildIndex;

        public static IDisposable FirstRenderScope()
        {
            return new FirstRenderScopeStruct(0);
        }

        private struct FirstRenderScopeStruct : IDisposable
        {
            private bool m_old;
            /// <summary>
            /// The parameter is unused; a struct constructor needs one so it can run setup code.
            /// </summary>
            public FirstRenderScopeStruct(int unused)
            {
                m_old = FirstRender;
                FirstRender = true;
            }
            public void Dispose()
            {
                FirstRender = m_old;
            }
        }
    }
}

using System;
using UnityEngine;

namespace Game.Tests.Shell
{
    // The shell's tests start on Home with the first week bonus closed, and watch for the game's quit.
    public abstract class ShellTest : GameTest, IDisposable
    {
        private bool m_quit;
        private readonly Action m_onQuit;

        protected ShellTest()
        {
            m_onQuit = () => m_quit = true;
            Application.quitting += m_onQuit;
        }

        // The scroll snap stands in for the screen: only its current page is seen.
        protected static GameObject Page()
        {
            var snap = View<Assets.game.views.MainScrollView.MainScrollView>().ScrollSnap;
            return snap.transform.GetChild(snap.CurrentPage).gameObject;
        }

        protected bool quit { get { return m_quit; } }

        public void Dispose()
        {
            Application.quitting -= m_onQuit;
        }
    }
}

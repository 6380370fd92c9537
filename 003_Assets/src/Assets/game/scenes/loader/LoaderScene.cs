/*
 * Shows a loading screen while a caller-supplied job runs. The job's reported progress and message
 * are mirrored into atoms that the view model exposes.
 */
using System;
using UnityEngine;
using DraneTro.Async;
using DraneTro.Unity;
using Assets.game.views.loader;

namespace Assets.game.scenes.loader
{
    internal class LoaderScene : SingleViewScene<LoaderView, LoaderViewModel>
    {
        private IMutableAtom<float> m_progress;
        private IMutableAtom<string> m_message;
        
        public LoaderScene()
        {
            m_progress = Atom.Value(0F);
            m_message = Atom.Value(string.Empty);
            SetHeader(new HeaderState { back = false, gold = false, ticket = false, settings = true, footer = false });
            CreateView(Defines.UI.Loader, CreateLoaderViewModel());
        }

        /// <summary>
        /// The action is invoked only after view.Show() completes. The view is hidden only after
        /// both the action and a 0.2 second delay finish, so the screen stays up at least that
        /// long. A null message falls back to the LOADING key.
        /// </summary>
        public Future Load(Func<ProgressHandler, Future> action)
        {
            return Future
                .Value()
                .Then(() => view.Show())
                .Then(() => Future.All(Future.Delayed(0.2F), action(new ProgressHandler((p, message) =>
                {
                    m_progress.value = p;
                    m_message.value = message ?? "LOADING";
                }))))
                .Then(() => view.HideAndDrop());
        }

        private LoaderViewModel CreateLoaderViewModel()
        {
            return new LoaderViewModel
            {
                progress = Atom.Func(() => Mathf.RoundToInt(m_progress.value * 100)),
                message = m_message
            };
        }
    }
}

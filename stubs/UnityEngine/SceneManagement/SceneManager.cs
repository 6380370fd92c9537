// Stand-in for Unity's scene loading: no scene content exists, so loading makes an empty scene of that name active.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        private static Scene m_active = new Scene { name = "" };

        // Raised once the loaded scene is active: what its level would hold is built here.
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return m_active;
        }

        /// <summary>
        /// On the next frame every root object not kept with DontDestroyOnLoad is destroyed, the
        /// scene becomes the active one and the operation is done.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            var loader = new GameObject("SceneLoader");
            Object.DontDestroyOnLoad(loader);
            loader.AddComponent<Loader>().Set(sceneName, operation);
            return operation;
        }

        private sealed class Loader : MonoBehaviour
        {
            private string m_sceneName;
            private AsyncOperation m_operation;

            internal void Set(string sceneName, AsyncOperation operation)
            {
                m_sceneName = sceneName;
                m_operation = operation;
            }

            private void Update()
            {
                foreach (var root in new List<GameObject>(Frames.roots))
                    if (!root.m_dontDestroyOnLoad) Destroy(root);
                m_active = new Scene { name = m_sceneName };
                if (sceneLoaded != null) sceneLoaded(m_active, LoadSceneMode.Single);
                m_operation.progress = 1f;
                m_operation.isDone = true;
                Destroy(gameObject);
            }
        }
    }
}

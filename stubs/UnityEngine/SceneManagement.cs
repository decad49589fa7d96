// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): scenes are the builders that
// the host registers with Host.RegisterScene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        sealed class Load : AsyncOperation
        {
            internal string scene;
            internal int steps;
            internal void Done() => Complete();
        }

        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);

        /// <summary>
        /// Progress climbs 0.3 a frame to 0.9; the frame after, if allowSceneActivation, the scene
        /// loads and the operation is done. An unregistered name is logged and gives null.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Host.HasScene(sceneName))
            {
                Host.LoadScene(sceneName);
                return null;
            }
            var op = new Load { scene = sceneName };
            loads.Add(op);
            return op;
        }

        internal static void Advance()
        {
            foreach (Load op in loads.ToArray())
                if (op.steps < 3) op.progress = Math.Min(0.9f, ++op.steps * 0.3f);
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    Host.LoadScene(op.scene);
                    op.Done();
                }
        }
    }
}

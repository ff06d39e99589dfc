/*
 * Loads Unity scenes by build index or by name, either at once or through a coroutine that reports
 * progress as a percentage. The index helpers work out the next and previous scenes from the
 * active scene's build index and check them with Application.CanStreamedLevelBeLoaded. They then
 * hand off to the general LoadScene or LoadSceneAsync overloads, which check again before calling
 * SceneManager. The async path writes its progress to a field that LoadingProgress exposes, so a
 * loading screen can poll it while the coroutine runs on this persistent singleton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using EvraTix.Common.Singleton;

namespace EvraTix.Common
{
    public class SceneLoadingManager : SingletonPersistant<SceneLoadingManager>
    {
        /// <summary>
        /// Main menu scene name.
        /// </summary>
        const string mainMenuSceneName = "MainMenu";

        /// <summary>
        /// Loading progress.
        /// </summary>
        int loadingProgress;
        /// <summary>
        /// This is a whole percent from 0 to 100, written only by the async coroutines and never
        /// reset, so it keeps the last value read between loads. That value can stop short of 100
        /// because the loop exits as soon as isDone is true.
        /// </summary>
        public int LoadingProgress
        {
            get
            {
                return loadingProgress;
            }
        }

        /// <summary>
        /// Gets the name of the current scene.
        /// </summary>
        /// <value>The name of the current scene.</value>
        public string CurrentSceneName
        {
            get
            {
                return SceneManager.GetActiveScene().name;
            }
        }

        /// <summary>
        /// Gets the name of the next scene in build.
        /// </summary>
        /// <value>The name of the next scene in build.</value>
        public string NextSceneName
        {
            get
            {
                return SceneManager.GetSceneByBuildIndex(NextSceneIndex).name;
            }
        }

        /// <summary>
        /// Gets the index of the current scene build.
        /// </summary>
        /// <value>The index of the current scene build.</value>
        public int CurrentSceneIndex
        {
            get
            {
                return SceneManager.GetActiveScene().buildIndex;
            }
        }

        /// <summary>
        /// Gets the index of the next scene build.
        /// </summary>
        /// <value>The index of the next scene build.</value>
        public int NextSceneIndex
        {
            get
            {
                // For example, an active scene at build index 3 gives 4. Nothing here checks the
                // result against the build count, so the loaders test it with
                // CanStreamedLevelBeLoaded before using it.
                return CurrentSceneIndex + 1;
            }
        }

        /// <summary>
        /// Gets the index of the previous scene build.
        /// </summary>
        /// <value>The index of the previous scene build.</value>
        public int PreviousSceneIndex
        {
            get
            {
                // At build index 0 this gives -1, so LoadPreviousScenceInBuild relies on its
                // availability check to stop there instead of loading.
                return CurrentSceneIndex - 1;
            }
        }

#region Scene index laoding
        /// <summary>
        /// Loads the next scene in build. Using Scene index
        /// </summary>
        public void LoadNextSceneInBuild(bool async = false, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
        {
            // Checked here before NextSceneIndex is handed to LoadScene or LoadSceneAsync, which
            // check it again.
            if (!Application.CanStreamedLevelBeLoaded(NextSceneIndex))
            {
                Debug.LogError("SceneLoadingManager: Scene not available at buildIndex " + NextSceneIndex);
                return;
            }

            // When async is true, the load runs in the coroutine and updates LoadingProgress;
            // otherwise SceneManager.LoadScene switches scenes with no progress reports.
            if (async)
            {
                LoadSceneAsync(NextSceneIndex, loadSceneMode);
            }
            else
            {
                LoadScene(NextSceneIndex, loadSceneMode);
            }
        }

        /// <summary>
        /// Loads the previous scence in build. Using Scene index
        /// </summary>
        public void LoadPreviousScenceInBuild(bool async = false, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
        {
            if (!Application.CanStreamedLevelBeLoaded(PreviousSceneIndex))
            {
                Debug.LogError("SceneLoadingManager: Scene not available at buildIndex " + PreviousSceneIndex);
                return;
            }

            if (async)
            {
                LoadSceneAsync(PreviousSceneIndex, loadSceneMode);
            }
            else
            {
                LoadScene(PreviousSceneIndex, loadSceneMode);
            }
        }
#endregion




#region Scene name loading
        public void LoadMainMenuScene(bool async = false)
        {
            // The constant must match the name of a scene included in the build; if it doesn't, an
            // error is logged and nothing loads.
            if (!Application.CanStreamedLevelBeLoaded(mainMenuSceneName))
            {
                Debug.LogError("SceneLoadingManager: Scene not available of name MainMenu");
                return;
            }

            if (async)
            {
                LoadSceneAsync(mainMenuSceneName);
            }
            else
            {
                LoadScene(mainMenuSceneName);
            }
        }

        /// <summary>
        /// Reloads the active scene by index in Single mode. It has no check of its own because
        /// both general loaders already check.
        /// </summary>
        public void LoadCurrentScene(bool async = false)
        {
            if (async)
            {
                LoadSceneAsync(CurrentSceneIndex);
            }
            else
            {
                LoadScene(CurrentSceneIndex);
            }
        }
#endregion


#region General Methods (Can be used in any case)
        public void LoadScene(int buildIndex, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
        {
            if (Application.CanStreamedLevelBeLoaded(buildIndex))
            {
                SceneManager.LoadScene(buildIndex, loadSceneMode);
            }
            else
            {
                Debug.LogError("SceneLoadingManager: Scene not available at buildIndex " + buildIndex);
            }

        }

        public void LoadScene(string sceneName, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
        {
            if (Application.CanStreamedLevelBeLoaded(sceneName))
            {
                SceneManager.LoadScene(sceneName, loadSceneMode);
            }
            else
            {
                Debug.LogError("SceneLoadingManager: Scene not available of name: " + sceneName);
            }
        }
#endregion



#region Async loading
        public void LoadSceneAsync(int buildIndex, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
        {
            if (Application.CanStreamedLevelBeLoaded(buildIndex))
            {
                // The coroutine runs on this MonoBehaviour, so it stops if this component is
                // destroyed or its object is disabled before the load ends.
                StartCoroutine(LoadSceneAsyncRoutine(buildIndex, loadSceneMode));
            }
            else
            {
                Debug.LogError("SceneLoadingManager: Scene not available at buildIndex " + buildIndex);
            }
        }

        public void LoadSceneAsync(string name, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
        {
            if (Application.CanStreamedLevelBeLoaded(name))
            {
                StartCoroutine(LoadSceneAsyncRoutine(name, loadSceneMode));
            }
            else
            {
                Debug.LogError("SceneLoadingManager: Scene not available of name: " + name);
            }
        }

        IEnumerator LoadSceneAsyncRoutine(string name, LoadSceneMode mode)
        {
            // Waits one frame so that the load starts after the caller's frame has finished.
            yield return null;

            AsyncOperation sceneLoading = SceneManager.LoadSceneAsync(name, mode);
            // While activation is held, Unity stops progress at 0.9 and keeps isDone false, so the
            // scene isn't switched in until activation is allowed.
            sceneLoading.allowSceneActivation = false;
            while (!sceneLoading.isDone)
            {
                loadingProgress = Mathf.RoundToInt(sceneLoading.progress * 100f);
                // Activation is allowed on the first frame that progress reaches 0.9, so the hold
                // lasts only until loading ends. At that point loadingProgress reads 90, and the
                // following frames finish activation and end the loop.
                if (sceneLoading.progress >= 0.9f)
                {
                    sceneLoading.allowSceneActivation = true;
                }
                yield return null;
            }
        }


        /// <summary>
        /// Follows the same steps as the name overload, but chooses the scene by build index.
        /// </summary>
        IEnumerator LoadSceneAsyncRoutine(int buildIndex, LoadSceneMode mode)
        {
            yield return null;

            AsyncOperation sceneLoading = SceneManager.LoadSceneAsync(buildIndex, mode);
            sceneLoading.allowSceneActivation = false;
            while (!sceneLoading.isDone)
            {
                loadingProgress = Mathf.RoundToInt(sceneLoading.progress * 100f);
                if (sceneLoading.progress >= 0.9f)
                {
                    sceneLoading.allowSceneActivation = true;
                }
                yield return null;
            }
        }
#endregion
    }
}

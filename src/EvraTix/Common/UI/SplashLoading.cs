/*
 * Shows a splash or loading screen at startup and asks the persistent SceneLoadingManager to load
 * either the main menu or a named scene. Start picks a path from skipScreen. With None it shows
 * the splash, and after splashScreenTime seconds SplashRoutine switches to the loading UI and
 * starts loading. The other cases start loading at once. Each frame, Update copies the manager's
 * LoadingProgress into the optional slider and text, using the reference that Start fetched before
 * the first Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EvraTix.Common.Singleton;

namespace EvraTix.Common.UI
{
    public class SplashLoading : MonoBehaviour
    {
        /// <summary>
        /// Each value names the screen or screens to leave out, and only None waits on
        /// splashScreenTime before loading.
        /// </summary>
        public enum SkipScreen { None, SplashScreen, LoadingScreen, Both }
        [Space(10)]
        [Tooltip("How long the splash screen should take to go to loading screen (in seconds)")]
        [SerializeField] float splashScreenTime = 5;
        [SerializeField] GameObject splashUI = null;
        [SerializeField] GameObject loadingUI = null;
        [SerializeField] Slider loadingProgbar = null;
        [SerializeField] Text loadingProgressText = null;
        [Space(15)] public SkipScreen skipScreen = SkipScreen.None;

        [Space(10)] public bool tapToContinue = true;

        SceneLoadingManager manager = null;

        [HideInInspector] public bool loadMainMenu = true;
        /// <summary>
        /// Read only when loadMainMenu is false; otherwise the manager's main-menu load is called
        /// and this name is ignored.
        /// </summary>
        [HideInInspector] public string sceneNameToLoad = "MainMenu";

        void Start()
        {
            manager = SingletonPersistant<SceneLoadingManager>.Instance;
            switch (skipScreen)
            {
                case SkipScreen.None: //go to splash screen and then start loading
                    // This case calls SetActive on both screens with no null check, so both
                    // references must be assigned when skipScreen is None.
                    splashUI.SetActive(true);
                    loadingUI.SetActive(false);
                    // Invoke looks the method up by its name string, so renaming SplashRoutine
                    // would stop the delayed switch without a compile error.
                    Invoke("SplashRoutine", splashScreenTime);
                    break;
                case SkipScreen.SplashScreen: //go to loading screen and start loading
                    if (splashUI)
                    {
                        splashUI.SetActive(false);
                    }
                    loadingUI.SetActive(true);

                    if (loadMainMenu) 
                    {
                        manager.LoadMainMenuScene();
                    }
                    else
                    {
                        manager.LoadScene(sceneNameToLoad);
                    }
                    break;
                case SkipScreen.LoadingScreen: //stay on splash screen and start loading
                    splashUI.SetActive(true);
                    if (loadingUI)
                    {
                        loadingUI.SetActive(false);
                    }

                    if (loadMainMenu) 
                    {
                        manager.LoadMainMenuScene();
                    }
                    else
                    {
                        manager.LoadScene(sceneNameToLoad);
                    }
                    break;
                case SkipScreen.Both: //hide both screens and start loading right away
                    if (splashUI)
                    {
                        splashUI.SetActive(false);
                    }
                    if (loadingUI)
                    {
                        loadingUI.SetActive(false);
                    }

                    if (loadMainMenu) 
                    {
                        manager.LoadMainMenuScene();
                    }
                    else
                    {
                        manager.LoadScene(sceneNameToLoad);
                    }
                    break;
            }
        }

        private void SplashRoutine()
        {
            // The null checks let either screen be left unassigned when the splash delay ends.
            if(splashUI)
            {
                splashUI.SetActive(false);
            }
            if (loadingUI)
            {
                loadingUI.SetActive(true);
            }

            if (loadMainMenu) 
            {
                manager.LoadMainMenuScene();
            }
            else
            {
                manager.LoadScene(sceneNameToLoad);
            }
        }

        void Update()
        {
            if (loadingProgbar)
            {
                // The slider and the text both receive LoadingProgress unchanged; the text only
                // appends a percent sign, so a progress of 42 shows as "42%".
                loadingProgbar.value = manager.LoadingProgress;
            }
            if(loadingProgressText)
            {
                loadingProgressText.text = manager.LoadingProgress.ToString() + "%"; 
            }
        }
    }
}

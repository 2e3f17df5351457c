/*
 * Loads scene index 1 in the background while the splash shows, holding back activation until
 * PluginsManager.DidChartboostFinished is true. After the splash delay, a first load shows the
 * banner and sets that flag at once. Otherwise ShowChartboostInterstitial runs and a timeout
 * coroutine sets the banner and flag later. The scene switch therefore waits on whichever path
 * sets the flag.
 */
using System.Collections;
using System.Collections.Generic;
using LanvaRa.Solitaire.Spider;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace LanvaRa.UI
{
    public class SplashScreenWindow : UIWindow
    {
        [SerializeField] private float _splashScreenDelay;
        [SerializeField] private float _chartboostTimeout;
        [SerializeField] private Image _backgroundImage;
        [SerializeField] private List<Sprite> _backgroundSprites;
        [SerializeField] private List<Image> _cardBackgrounds;
        [SerializeField] private List<Sprite> _cardBackgroundsSprites;
        [SerializeField] private List<Image> _suits;
        [SerializeField] private List<Sprite> _suitsSprites;

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void Start()
        {
            base.Start();

            StartCoroutine(AsyncGameLoading());
        }

        private IEnumerator AsyncGameLoading()
        {
            // Started without yielding, so the scene loads during the splash delay.
            StartCoroutine(AsyncSceneLoading());

            yield return new WaitForSeconds(_splashScreenDelay);

            if (GameSettings.IsFirstLoad)
            {
                PluginsManager.Instance.BannerVisible = true;
                PluginsManager.Instance.DidChartboostFinished = true;
            }
            else
            {
                PluginsManager.Instance.ShowChartboostInterstitial();

                // On this path the timer sets the flag after _chartboostTimeout seconds; nothing
                // else shown here sets it.
                StartCoroutine(ChartboostTimer());
            }
        }

        private IEnumerator ChartboostTimer()
        {
            yield return new WaitForSeconds(_chartboostTimeout);

            PluginsManager.Instance.BannerVisible = true;
            PluginsManager.Instance.DidChartboostFinished = true;
        }

        private IEnumerator AsyncSceneLoading()
        {
            var loading = SceneManager.LoadSceneAsync(1);
            // With activation held, Unity loads the scene but does not switch to it until
            // allowSceneActivation becomes true.
            loading.allowSceneActivation = false;

            // Polls once per frame; the flag is the only thing that lets the loaded scene
            // activate.
            while (!PluginsManager.Instance.DidChartboostFinished)
            {
                yield return null;
            }

            loading.allowSceneActivation = true;
        }
    }
}

/*
 * Shows a Chartboost interstitial each time this component's object is enabled, at a location
 * chosen in the inspector. Awake maps that enum value to a Chartboost location once. OnEnable then
 * shows the ad if one is cached, or else requests caching so that a later enable can show it.
 */
using UnityEngine;
using ChartboostSDK;

namespace EvraTix.Ads.Chartboost
{
    using Chartboost = ChartboostSDK.Chartboost;
    public class ShowCBVideoAdOnEnable : MonoBehaviour
    {
        public CBAdLocation location;
        CBLocation loc;

        void Awake()
        {
            // Several names differ between the two enums: Splash maps to Startup, Shop to
            // ItemStore and GameStart to GameScreen. A value with no matching case leaves loc
            // unassigned.
            switch (location)
            {
                case CBAdLocation.Default:
                    loc = CBLocation.Default;
                    break;

                case CBAdLocation.Splash:
                    loc = CBLocation.Startup;
                    break;

                case CBAdLocation.MainMenu:
                    loc = CBLocation.MainMenu;
                    break;

                case CBAdLocation.Pause:
                    loc = CBLocation.Pause;
                    break;

                case CBAdLocation.Shop:
                    loc = CBLocation.ItemStore;
                    break;

                case CBAdLocation.GameOver:
                    loc = CBLocation.GameOver;
                    break;

                case CBAdLocation.LevelComplete:
                    loc = CBLocation.LevelComplete;
                    break;
                case CBAdLocation.GameStart:
                    loc = CBLocation.GameScreen;
                    break;
            }
        }

        void OnEnable()
        {
            if (Chartboost.hasInterstitial(loc))
            {
                Chartboost.showInterstitial(loc);
            }
            else
            {
                // Nothing is shown on this enable; the cache request only helps the next time the
                // object is enabled.
                Chartboost.cacheInterstitial(loc);
            }
        }
    }

}

/*
 * Keeps an ads-removed flag in PlayerPrefs and, when the object starts, asks the Chartboost SDK to
 * cache interstitials for four locations so that later show calls can find them ready.
 */
using UnityEngine;
using EvraTix.Common.Singleton;
using ChartboostSDK;

namespace EvraTix.Ads.Chartboost
{
    using Chartboost = ChartboostSDK.Chartboost;
    public class CBAdManager : SingletonPersistant<CBAdManager>
    {
        public bool areAdsRemoved
        {
            get
            {
                // Any stored nonzero value reads as true, and an unset key falls back to 0, so it
                // reads as false.
                return PlayerPrefs.GetInt("lkdsjfo", 0) == 0 ? false : true;
            }
            
            set
            {
                if (value)
                {
                    PlayerPrefs.SetInt("lkdsjfo", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("lkdsjfo", 0);
                }
            }
        }

        void Start()
        {
            Chartboost.cacheInterstitial(CBLocation.ItemStore);
            Chartboost.cacheInterstitial(CBLocation.MainMenu);
            Chartboost.cacheInterstitial(CBLocation.GameOver);
            Chartboost.cacheInterstitial(CBLocation.Pause);
        }

        
    }
}

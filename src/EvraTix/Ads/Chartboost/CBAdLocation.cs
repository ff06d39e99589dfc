namespace EvraTix.Ads.Chartboost
{
    /// <summary>
    /// The ad locations set in the inspector; ShowCBVideoAdOnEnable maps each to the SDK's CBLocation.
    /// </summary>
    public enum CBAdLocation
    {
        Default,
        Splash,
        MainMenu,
        Pause,
        Shop,
        GameOver,
        LevelComplete,
        GameStart
    }
}

/*
 * Persistent singleton that stores player money, high score and weapon ownership in PlayerPrefs,
 * and holds weapon prices as inspector fields. Each property reads or writes its PlayerPrefs key
 * directly, so the values survive restarts and every read sees the last write.
 */
using UnityEngine;

using EvraTix.Common.Singleton;

public class GlobalData : SingletonPersistant<GlobalData>
{
    /// <summary>
    /// Renaming a key leaves values saved under the old key unread.
    /// </summary>
    public int PlayerMoney
    {
        // A missing key reads as 0, so a new player starts with no money.
        get { return PlayerPrefs.GetInt("PM", 0); }
        set { PlayerPrefs.SetInt("PM", value); }
    }
    public int HighScore
    {
        get { return PlayerPrefs.GetInt("HS", 0); }
        set { PlayerPrefs.SetInt("HS", value); }
    }

    /// <summary>
    /// Prices are plain fields, not saved to PlayerPrefs; inspector edits change them for this
    /// instance only.
    /// </summary>
    public int BaseBallbatPrice = 100;
    public int PistolPrice = 300;
    public int RiflePrice = 550;
    public int ShotgunPrice = 700;
    public int SniperPrice = 1000;
    public int ShieldPistolPrice = 1000;

    /// <summary>
    /// Ownership is stored as 1 or 0; the getter treats any nonzero value as owned and a missing
    /// key as not owned.
    /// </summary>
    public bool HaveBat
    {
        get { return PlayerPrefs.GetInt("BB", 0) != 0; }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("BB", 1);
            }
            else
            {
                PlayerPrefs.SetInt("BB", 0);
            }
        }
    }
    public bool HavePistol
    {
        get { return PlayerPrefs.GetInt("PI", 0) != 0; }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("PI", 1);
            }
            else
            {
                PlayerPrefs.SetInt("PI", 0);
            }
        }
    }
    public bool HaveRifle
    {
        get { return PlayerPrefs.GetInt("RI", 0) != 0; }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("RI", 1);
            }
            else
            {
                PlayerPrefs.SetInt("RI", 0);
            }
        }
    }
    public bool HaveShotgun
    {
        get { return PlayerPrefs.GetInt("SH", 0) != 0; }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("SH", 1);
            }
            else
            {
                PlayerPrefs.SetInt("SH", 0);
            }
        }
    }
    public bool HaveSniper
    {
        get { return PlayerPrefs.GetInt("SN", 0) != 0; }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("SN", 1);
            }
            else
            {
                PlayerPrefs.SetInt("SN", 0);
            }
        }
    }

    /// <summary>
    /// InventorySetup reads this and the other ownership flags to decide which weapons the player
    /// gets.
    /// </summary>
    public bool HaveShield
    {
        get { return PlayerPrefs.GetInt("PS", 0) != 0; }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("PS", 1);
            }
            else
            {
                PlayerPrefs.SetInt("PS", 0);
            }
        }
    }
}

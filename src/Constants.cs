/*
 * Static helpers that keep the sound and music flags, running cash and score totals, and the
 * vehicle control choice in PlayerPrefs.
 */
using UnityEngine;

public static class Constants
{ 

    public static bool isSoundOn()
    {
        // A stored 0, or a missing key, means on, and any other value means off, so setSound(0)
        // turns sound on. The music flag follows the same rule.
        if(PlayerPrefs.GetInt("sound",0) == 0)
        return true;
        return false;
    }

    public static bool isMusicOn()
    {
        if (PlayerPrefs.GetInt("music", 0) == 0)
        return true;
        return false;
    }

    public static void setMusic(int val)
    {
        PlayerPrefs.SetInt("music", val);
    }

    public static void setSound(int val)
    {
        PlayerPrefs.SetInt("sound", val);
    }
    public static int GetTotalCash()
    {
        int value = PlayerPrefs.GetInt("TotalCash", 0);
        return value;
    }

    /// <summary>
    /// Adds to the stored total rather than replacing it. For example, 50 stored plus
    /// SetTotalCash(100) saves 150.
    /// </summary>
    public static void SetTotalCash(int newVal)
    {
        int value = GetTotalCash();
        int newValue = value + newVal;

        PlayerPrefs.SetInt("TotalCash", newValue);
    }

    public static void ConsumeTotalCash(int consumeCash)
    {
        int value = GetTotalCash();
        int newValue = value - consumeCash;
        // Clamps at zero. For example, 30 stored minus 50 saves 0, not -20.
        newValue = newValue < 0  ?  0 : newValue;

        PlayerPrefs.SetInt("TotalCash", newValue);
    }

    public static int GetTotalScore()
    {
        int value = PlayerPrefs.GetInt("TotalScore", 0);
        return value;
    }

    public static void SetTotalScore(int newVal)
    {
        int value = GetTotalScore();
        int newValue = value + newVal;

        PlayerPrefs.SetInt("TotalScore", newValue);
    }

    public static string GetVehicleControl()
    {
        // Returns "tilt" when no control scheme has been saved yet.
        string value = PlayerPrefs.GetString("VehicleControl","tilt");
        return value;
    }
    public static void SetVehicleControl(string newVal)
    {
        PlayerPrefs.SetString("VehicleControl", newVal);
    }
}

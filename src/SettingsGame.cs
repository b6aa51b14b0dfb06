using UnityEngine;

/// <summary>
/// Saved settings and progress in PlayerPrefs. The getters are static; the scripts reach the
/// setters with SendMessage on this object, which carries ReadWriteFile in the Mainmenu scene.
/// </summary>
public class SettingsGame : MonoBehaviour
{
    // A fresh save plays level 1 of 1 unlocked, with no stars yet: one digit per unlocked level.
    public static int GetGameLevel()
    {
        return PlayerPrefs.GetInt("GameLevel", 1);
    }

    public static int GetGameLevelsUnlocked()
    {
        return PlayerPrefs.GetInt("GameLevelsUnlocked", 1);
    }

    public static int GetSelectedCarNum()
    {
        return PlayerPrefs.GetInt("SelectedCarNum", 1);
    }

    public static bool GetIsSound()
    {
        return PlayerPrefs.GetInt("IsSound", 1) == 1;
    }

    public static float GetMusicVolume()
    {
        return PlayerPrefs.GetFloat("MusicVolume", 1);
    }

    public static float GetSoundVolume()
    {
        return PlayerPrefs.GetFloat("SoundVolume", 1);
    }

    public static int GetGameOverState()
    {
        return PlayerPrefs.GetInt("GameOverState", 0);
    }

    public static int GetThisLevelPerformance()
    {
        return PlayerPrefs.GetInt("ThisLevelPerformance", 0);
    }

    public static int GetThisLevelTimeRemaining()
    {
        return PlayerPrefs.GetInt("ThisLevelTimeRemaining", 0);
    }

    public static int GetThisLevelStars()
    {
        return PlayerPrefs.GetInt("ThisLevelStars", 0);
    }

    public static string GetGameStarsValues()
    {
        return PlayerPrefs.GetString("GameStarsValues", "0");
    }

    public static void SetGameStarsValues(string value)
    {
        PlayerPrefs.SetString("GameStarsValues", value);
    }

    void SetGameLevel(int value)
    {
        PlayerPrefs.SetInt("GameLevel", value);
    }

    void SetGameLevelsUnlocked(int value)
    {
        PlayerPrefs.SetInt("GameLevelsUnlocked", value);
    }

    void SetSelectedCarNum(int value)
    {
        PlayerPrefs.SetInt("SelectedCarNum", value);
    }

    // 1 turns sound on, 0 off.
    void SetIsSound(int value)
    {
        PlayerPrefs.SetInt("IsSound", value);
    }

    void SetGameOverState(int value)
    {
        PlayerPrefs.SetInt("GameOverState", value);
    }

    void SetThisLevelPerformance(int value)
    {
        PlayerPrefs.SetInt("ThisLevelPerformance", value);
    }

    void SetThisLevelTimeRemaining(int value)
    {
        PlayerPrefs.SetInt("ThisLevelTimeRemaining", value);
    }

    void SetThisLevelStars(int value)
    {
        PlayerPrefs.SetInt("ThisLevelStars", value);
    }
}

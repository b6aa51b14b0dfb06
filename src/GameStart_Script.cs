/*
 * Resets per-level state when the scene loads and holds play until the player presses Start. Start
 * restores the package bar width, hurdle count, controls, finished flag and time scale, switches
 * to music track 2, and zeroes the level's state, score, time and stars in SettingsGame. OnGUI
 * draws the instruction panel and its Start button only while startGame is false.
 */
using UnityEngine;

public class GameStart_Script : MonoBehaviour
{

    public GUISkin mainSkin;
    public Texture bgInstructions;
    public Font textFont;
    // Music
    private ManagerMusic myMusicManager;
    private SettingsGame settingsGame;
    /// <summary>
    /// Static so other scripts can read it; static values outlive scene loads, which is why Start
    /// sets it back to false.
    /// </summary>
    public static bool startGame = false;
    
    // Use this for initialization
    void Start()
    {
        PlayerCar_Script.packageBarWidth = 315;
        PlayerCar_Script.countHurdleCollision = 25;
        PlayerCar_Script.disableControls = false;
        GameFinish_Script.gameFinished = false;
        // Time.timeScale is global and persists across scene loads, so it is set back to normal
        // speed here.
        Time.timeScale = 1;

        // Music
        myMusicManager = FindObjectOfType(typeof(ManagerMusic)) as ManagerMusic;
        // Enable menu Music
        myMusicManager.SendMessage("ChangeBgMusic", 2);

        settingsGame = FindObjectOfType(typeof(SettingsGame)) as SettingsGame;
        settingsGame.SendMessage("SetGameOverState", 0);

        settingsGame.SendMessage("SetThisLevelPerformance", 0);
        settingsGame.SendMessage("SetThisLevelTimeRemaining", 0);
        settingsGame.SendMessage("SetThisLevelStars", 0);
        startGame = false;
    }

    void OnGUI()
    {
        GUI.skin = mainSkin;

        GUI.skin.GetStyle("NormalTextFont").font = textFont;
        GUI.skin.label.fontSize = Screen.width / 30;
        GUI.skin.button.fontSize = Screen.width / 35;

        if (!startGame)
        {
            GUI.DrawTexture(new Rect(Screen.width / 6, Screen.height / 6, Screen.width / 1.5f, Screen.height / 1.5f), bgInstructions);

            GUI.Label(new Rect(Screen.width / 4.8f, Screen.height / 4, Screen.width / 1.7f, Screen.height / 2.2f), "You have to deliver 50% package on destination in time to complete the level", GUI.skin.GetStyle("NormalTextFont"));

            if(GUI.Button(new Rect(Screen.width / 3.1f, Screen.height / 1.62f, Screen.width / 2.8f, Screen.height / 6), string.Empty, GUI.skin.GetStyle("btnStart")))
            {
                startGame = true;
            }
        }
    }
}

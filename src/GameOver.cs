/*
 * Shows the result screen at the end of a level. Start finds the music, sound and settings objects
 * in the scene and switches the background music. When the level was completed, it also unlocks
 * the next level, records it through ReadWriteFile and then frees unused memory. OnGUI redraws
 * every frame: it sizes fonts from the screen width, picks a heading from the game-over state,
 * shows the score out of 100, the time left and up to three stars, and offers menu, replay and
 * next-level buttons. Values are read through static SettingsGame getters, while changes go
 * through SendMessage on the SettingsGame instance.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{

    /// <summary>
    /// Assigned to GUI.skin at the start of every OnGUI call; the heading, text, button and star
    /// styles are looked up in it by name.
    /// </summary>
    public GUISkin mainSkin;
    /// <summary>
    /// Applied each frame to both the NormalTextFont style and the default label style.
    /// </summary>
    public Font textFont;

    // Sound
    private ManagerSound mySoundManager;
    // Music
    private ManagerMusic myMusicManager;
    
    /// <summary>
    /// Found once in Start and used only as a SendMessage target, since reads go through the static
    /// SettingsGame getters.
    /// </summary>
    private SettingsGame settingsGame;
	
	/// <summary>
	/// Rebuilt on every OnGUI call from the remaining seconds.
	/// </summary>
	private string timeLimitText;
    
    // Use this for initialization
    void Start()
    {
        // Music
        myMusicManager = FindObjectOfType(typeof(ManagerMusic)) as ManagerMusic;
        // Sound
        mySoundManager = FindObjectOfType(typeof(ManagerSound)) as ManagerSound;

        settingsGame = FindObjectOfType(typeof(SettingsGame)) as SettingsGame;

        // Enable menu Music
        myMusicManager.SendMessage("ChangeBgMusic", 1);

        print("GameOver - TimeRemaining: " + SettingsGame.GetThisLevelTimeRemaining());
		
        // Unlocks only on state 3, only if the next level is not yet unlocked, and only below
        // level 30. Finishing level 5 with 5 unlocked sets 6; with 8 already unlocked nothing
        // changes; finishing level 30 never unlocks a 31st.
        if (SettingsGame.GetGameOverState() == 3 && SettingsGame.GetGameLevelsUnlocked() < SettingsGame.GetGameLevel()+1 && SettingsGame.GetGameLevel() <30)
        {
            settingsGame.SendMessage("SetGameLevelsUnlocked", SettingsGame.GetGameLevel()+1);
            // SendMessage calls the receiver's method immediately, so this reads the unlocked
            // count after the setter above has run.
            ReadWriteFile.NewlyUnlockedLineNumber(SettingsGame.GetGameLevelsUnlocked());
        }
        // Releases assets no longer referenced and forces one garbage collection here in Start
        // rather than during the per-frame OnGUI.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    void OnGUI()
    {
        GUI.skin = mainSkin;

        // Sizes use integer division of the screen width: at 1280 pixels wide the heading is 106,
        // normal text 49 and buttons 36.
        GUI.skin.GetStyle("HeadingTextFont").fontSize = Screen.width / 12;
        GUI.skin.GetStyle("NormalTextFont").fontSize = Screen.width / 26;
        GUI.skin.GetStyle("NormalTextFont").font = textFont;

        GUI.skin.label.fontSize = Screen.width / 26;
        GUI.skin.label.font = textFont;
        GUI.skin.button.fontSize = Screen.width / 35;

        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
	
        // States 1, 2 and 3 each pick a heading; any other state draws no heading, but the score,
        // time, stars and buttons still appear.
        if (SettingsGame.GetGameOverState() == 1)
            GUI.Label(new Rect(Screen.width / 20, Screen.height / 4f, Screen.width / 1.4f, Screen.height / 4), "Packages Dropped", GUI.skin.GetStyle("NormalTextFont"));
        else if (SettingsGame.GetGameOverState() == 2)
            GUI.Label(new Rect(Screen.width / 20, Screen.height / 4f, Screen.width / 1.6f, Screen.height / 4), "Time Over", GUI.skin.GetStyle("NormalTextFont"));
        else if (SettingsGame.GetGameOverState() == 3)
            GUI.Label(new Rect(Screen.width / 20, Screen.height / 4f, Screen.width / 1.6f, Screen.height / 4), "Level Completed", GUI.skin.GetStyle("NormalTextFont"));

        // Score sits in the left column; the time label below uses the same y and size but is
        // placed from the right edge.
        GUI.Label(new Rect(Screen.width / 5.95f, Screen.height / 3.2f, Screen.width / 3.8f, Screen.height / 2), SettingsGame.GetThisLevelPerformance() + " / 100", GUI.skin.GetStyle("NormalTextFont"));
        
        int timeRemaining = SettingsGame.GetThisLevelTimeRemaining();
		
		// Remaining time is whole seconds, e.g. 125 shows as 02:05:00. Because the value is an
		// int, (timeRemaining * 100) % 100 is always 0, so the last field always shows 00.
		int minutes = timeRemaining / 60;
		int seconds = timeRemaining % 60;
		int fraction = (timeRemaining * 100) % 100;
			
		// The {0:00} format pads each field to at least two digits, while minutes above 99 print
		// in full.
		timeLimitText = string.Format ("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);
			
		GUI.Label(new Rect(Screen.width - Screen.width / 3.15f, Screen.height / 3.2f, Screen.width / 3.8f, Screen.height / 2), timeLimitText, GUI.skin.GetStyle("NormalTextFont"));

        StarsOnThisPerformance(SettingsGame.GetThisLevelStars());
        
        // Bottom-left menu button, 5 pixels from the left edge and 80% of the way down; the style
        // supplies the image, so the text is empty.
        if (GUI.Button(new Rect(5f, (Screen.height / 1.25f), Screen.width / 5.5f, Screen.height / 10.5f), string.Empty, GUI.skin.GetStyle("btnMenu")))
        {
            mySoundManager.SendMessage("BtnClickSoundPlay");
            Application.LoadLevel("Mainmenu");
        }
        
        // Replay sets the game-over state back to 0 and reloads the gameplay scene without
        // touching the level number, so the same level is played again.
        if (GUI.Button(new Rect(Screen.width / 2.45f, Screen.height / 1.27f, Screen.width / 5.5f, Screen.height / 8.8f), string.Empty, GUI.skin.GetStyle("btnReplay")))
        {
            mySoundManager.SendMessage("BtnClickSoundPlay");
            settingsGame.SendMessage("SetGameOverState", 0);
            Application.LoadLevel("GamePlayScene");
        }

        // The state check comes first, and && skips GUI.Button when it fails, so the Next button
        // is only drawn and clickable after a completed level.
        if (SettingsGame.GetGameOverState() == 3 && GUI.Button(new Rect(Screen.width - (Screen.width / 5.4f), Screen.height / 1.26f, Screen.width / 5.5f, Screen.height / 9.5f), string.Empty, GUI.skin.GetStyle("btnNext")))
        {
            mySoundManager.SendMessage("BtnClickSoundPlay");
            settingsGame.SendMessage("SetGameOverState", 0);
            // The level is read, incremented and written before the scene load is requested.
            settingsGame.SendMessage("SetGameLevel", SettingsGame.GetGameLevel() + 1);
            Application.LoadLevel("GamePlayScene");
        }
    }

    
    /// <summary>
    /// Draws three star toggles in a row and fills the first 'stars' of them. The values GUI.Toggle
    /// returns are discarded, so clicks change nothing and the stars are display only. Each star is
    /// a square Screen.width/10 wide; the middle one starts at Screen.width/2.25 and the others sit
    /// Screen.width/9.5 to either side. At 1280 wide the size is 128 and the x positions are about
    /// 434, 569 and 703.
    /// </summary>
    void StarsOnThisPerformance(int stars)    
    {
        switch (stars)
        {
            case 3:
				// Screens taller than 868 pixels place the row at height/1.55 and others at
				// height/1.6: 1080 high gives y of about 697, and 768 high gives 480.
				if (Screen.height > 868)
				{
	                GUI.Toggle(new Rect(Screen.width / 2.25f - (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
    	            GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.55f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
        	        GUI.Toggle(new Rect (Screen.width / 2.25f + (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
   				}
				else
				{
	                GUI.Toggle(new Rect(Screen.width / 2.25f - (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
    	            GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.6f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
        	        GUI.Toggle(new Rect (Screen.width / 2.25f + (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
				}
                break;

            case 2:
				if (Screen.height > 868)
				{
                	GUI.Toggle(new Rect(Screen.width / 2.25f - (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
        			GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.55f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
        			GUI.Toggle(new Rect (Screen.width / 2.25f + (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				}
				else
				{
                	GUI.Toggle(new Rect(Screen.width / 2.25f - (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
        			GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.6f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
        			GUI.Toggle(new Rect (Screen.width / 2.25f + (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				}
                break;

            case 1:
				if (Screen.height > 868)
				{
                	GUI.Toggle(new Rect(Screen.width / 2.25f - (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
        			GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.55f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
        			GUI.Toggle(new Rect (Screen.width / 2.25f + (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				}
				else
				{
                	GUI.Toggle(new Rect(Screen.width / 2.25f - (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width/10, Screen.width/10), true, string.Empty, GUI.skin.GetStyle("btnStar"));
        			GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.6f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
        			GUI.Toggle(new Rect (Screen.width / 2.25f + (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				}
				break;

            case 0:
				if (Screen.height > 868)
				{
					GUI.Toggle(new Rect(Screen.width / 2.25f - (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
					GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.55f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
					GUI.Toggle(new Rect(Screen.width / 2.25f + (Screen.width / 9.5f), Screen.height / 1.55f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				}
				else
				{
					GUI.Toggle(new Rect(Screen.width / 2.25f - (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
					GUI.Toggle(new Rect(Screen.width / 2.25f, Screen.height / 1.6f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
					GUI.Toggle(new Rect(Screen.width / 2.25f + (Screen.width / 9.5f), Screen.height / 1.6f, Screen.width/10, Screen.width/10), false, string.Empty, GUI.skin.GetStyle("btnStar"));
				}
                break;

            // Star counts outside 0 to 3 draw nothing and only log a message.
            default:
                print("----- GameOver - should not run -----");
                break;
        }
    }
}

using UnityEngine;

/// <summary>
/// Ends the run once gameFinished is set: records the outcome in SettingsGame and shows the result
/// scene.
/// </summary>
public class GameFinish_Script : MonoBehaviour
{
    // Set by the package bar, the timer and the finish spot; cleared by GameStart_Script.
    public static bool gameFinished = false;
    private SettingsGame settingsGame;

    void Start()
    {
        settingsGame = FindObjectOfType(typeof(SettingsGame)) as SettingsGame;
    }

    void Update()
    {
        if (!gameFinished)
            return;

        // 1 shows "Packages Dropped", 2 "Time Over" and 3 "Level Completed".
        int state = 3;
        if (PlayerCar_Script.packageBarWidth < 157.5)
            state = 1;
        else if (Timer_Script.timeLimit <= 0)
            state = 2;

        // The full bar is 315 wide; a completed level earns 3 stars with the whole bar, 2 from 75.
        int performance = PlayerCar_Script.packageBarWidth * 100 / 315;
        int stars = 0;
        if (state == 3)
            stars = performance == 100 ? 3 : (performance >= 75 ? 2 : 1);

        settingsGame.SendMessage("SetGameOverState", state);
        settingsGame.SendMessage("SetThisLevelPerformance", performance);
        settingsGame.SendMessage("SetThisLevelTimeRemaining", (int)Timer_Script.timeLimit);
        settingsGame.SendMessage("SetThisLevelStars", stars);

        // The saved stars of the level are raised one at a time, and never lowered.
        int level = SettingsGame.GetGameLevel();
        int savedStars = ReadWriteFile.GetLineCount() < level ? 0 : ReadWriteFile.GetTextOfLineNumber(level);
        for (int i = savedStars; i < stars; i++)
            ReadWriteFile.AddOneToLineNumber(level);

        Application.LoadLevel("GameOver");
    }
}

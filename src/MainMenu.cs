/*
 * Runs the main menu. Controls are laid out in a fixed 1024 by 768 space, and GUI.matrix stretches
 * that space to the real screen on every OnGUI call before the previous matrix is restored. Start
 * finds the sound, music and settings objects, reads the saved sound flag and waits one frame
 * before switching the background music. Buttons lead to level selection or open external web
 * pages. A toggle turns sound on and off through SettingsGame and the music manager, and Escape
 * quits.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Reference resolution set in the constructor; every rect in OnGUI is given in this space.
    /// </summary>
    private float originalWidth;
    private float originalHeight;
    private Vector3 scale;

    public GUISkin skin;
    public GUISkin mainSkin;
    public Texture bgTexture;
    public Font textFont;

    // Sound
    private ManagerSound mySoundManager;
    // Music
    private ManagerMusic myMusicManager;
    private SettingsGame settingsGame;
    /// <summary>
    /// Last toggle value seen; OnGUI compares the toggle against it to find the frame on which the
    /// player flips it.
    /// </summary>
    private bool soundValue = true;

    public MainMenu()
    {
        originalWidth = 1024f;
        originalHeight = 768f;

    }

    // Use this for initialization
    IEnumerator Start()
    {
        mySoundManager = FindObjectOfType(typeof(ManagerSound)) as ManagerSound;
        myMusicManager = FindObjectOfType(typeof(ManagerMusic)) as ManagerMusic;
        settingsGame = FindObjectOfType(typeof(SettingsGame)) as SettingsGame;

        soundValue = SettingsGame.GetIsSound();

        // Delays the background music change by one frame.
        yield return null;

        // Change background Music
        myMusicManager.SendMessage("ChangeBgMusic", 1);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
    }

    void OnGUI()
    {
        bool soundToggle = true;

        // Scaling is non-uniform: a 1280 by 720 screen gives 1.25 horizontally and 0.9375
        // vertically.
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        // Saved here and put back at the end of OnGUI, so GUI drawn later in the frame is not
        // scaled by this matrix.
        var svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.skin = skin;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        GUI.skin = mainSkin;

        GUI.skin.GetStyle("HeadingTextFont").fontSize = Screen.width / 16;
        GUI.skin.GetStyle("NormalTextFont").fontSize = Screen.width / 24;

        GUI.skin.label.fontSize = GUI.skin.GetStyle("NormalTextFont").fontSize;
        GUI.skin.button.fontSize = Screen.width / 35;

        // The background covers the whole virtual 1024 by 768 area, which the matrix maps onto the
        // full screen.
        GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), bgTexture);
        // [1024, 768]
        if (GUI.Button(new Rect(29f, 435f, 290f, 134f), string.Empty, GUI.skin.GetStyle("btnPlayGame")))
        {
            mySoundManager.SendMessage("BtnClickSoundPlay");
            Application.LoadLevel("SelectLevel");
        }

        if (GUI.Button(new Rect(25f, 530f, 234f, 108f), string.Empty, GUI.skin.GetStyle("btnMoreGames")))
        {
            mySoundManager.SendMessage("BtnClickSoundPlay");
            // Opens an external web page; no scene change follows.
            Application.OpenURL("https://play.google.com/store/apps/developer?id=ElmeRa+Games+Studio");
        }

        if (GUI.Button(new Rect(30f, 690f, 128f, 64f), string.Empty, GUI.skin.GetStyle("btnLike")))
        {
            mySoundManager.SendMessage("BtnClickSoundPlay");
            Application.OpenURL("https://www.facebook.com/ElmeRaGamesStudio");
        }

        // No style is passed, so the skin's default toggle style is used; its result is compared
        // with soundValue below.
        soundToggle = GUI.Toggle(new Rect(20f, 590f, 241f, 103f), soundValue, string.Empty);

        // Sound
        if (soundToggle != soundValue)
        {
            if (soundToggle)
            {
                print("Sound: " + !soundValue);
                settingsGame.SendMessage("SetIsSound", 1);
                print("MM_Sound Enabled: " + SettingsGame.GetIsSound());
                myMusicManager.SendMessage("PlayBgMusic");
                mySoundManager.SendMessage("BtnClickSoundPlay");
            }
            else
            {
                print("Sound: " + !soundValue);
                settingsGame.SendMessage("SetIsSound", 0);
                print("MM_Sound Disabled: " + SettingsGame.GetIsSound());
                myMusicManager.SendMessage("StopBgMusic");
                mySoundManager.SendMessage("BtnClickSoundPlay");
            }

            // Stored so that later frames see no change until the player clicks the toggle again.
            soundValue = soundToggle;
        }
        GUI.matrix = svMat; // restore matrix
    }
}

/*
 * Shows a pause button during play and, once paused, a pause menu that freezes time. Escape or the
 * button sets paused and disables car controls. While paused, OnGUI stops time on every call. The
 * Resume, Replay and Menu buttons set flags that are handled in the same call, and each one
 * restores time and controls before resuming or loading a scene. All layout uses a 1024 by 768
 * space scaled to the screen.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseController_Script : MonoBehaviour
{
    private float originalWidth;
    private float originalHeight;
    private Vector3 scale;

    public GUISkin skin;
    public GUISkin mainSkin;

    public bool paused;
    public bool resumed;
    public bool restarted;
    public bool called_mainMenu;

    public Texture bgPause;

    public PauseController_Script()
    {
        // These are the reference sizes that every GUI rectangle below is written in.
        originalWidth = 1024;
        originalHeight = 768;
    }


    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            paused = true;
            PlayerCar_Script.disableControls = true;
        }
    }

    public virtual void OnGUI()
    {
        // On a 2048 by 1536 screen both factors are 2, so the 297-wide Resume button draws 594
        // pixels wide.
        scale.x = Screen.width/originalWidth; // calculate hor scale
        scale.y = Screen.height/originalHeight; // calculate vert scale
        scale.z = 1;

        var oldMat = GUI.matrix; // save current matrix

        GUI.skin = skin;


        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

        GUI.skin = mainSkin;

        // Sizes come from the screen width in pixels: at 1024, headings get 64, normal text 42 and
        // buttons 29.
        GUI.skin.GetStyle("HeadingTextFont").fontSize = Screen.width/16;
        GUI.skin.GetStyle("NormalTextFont").fontSize = Screen.width/24;
        GUI.skin.label.fontSize = GUI.skin.GetStyle("NormalTextFont").fontSize;
        GUI.skin.button.fontSize = Screen.width/35;

        if (GameStart_Script.startGame)
        {
            if (paused)
            {
                // Set on every OnGUI call while paused, so the game stays frozen until a menu
                // choice puts it back to 1.
                Time.timeScale = 0;

                GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), bgPause);

                if (GUI.Button(new Rect(364, 290, 297, 89), string.Empty, GUI.skin.GetStyle("btnResume")))
                    resumed = true;
                if (GUI.Button(new Rect(372, 370, 280, 89), string.Empty, GUI.skin.GetStyle("btnReplay")))
                    restarted = true;
                if (GUI.Button(new Rect(400, 450, 225, 89), string.Empty, GUI.skin.GetStyle("btnMenu")))
                    called_mainMenu = true;


                // Each flag is set and consumed within the same call, so a click acts once.
                if (resumed)
                {
                    Time.timeScale = 1;
                    PlayerCar_Script.disableControls = false;
                    Timer_Script.disableControls = false;
                    resumed = false;
                    paused = false;
                }
                if (restarted)
                {
                    // Time scale is global and lasts across scene loads, so it is restored before
                    // loading to keep the new scene from starting frozen.
                    Time.timeScale = 1;
                    PlayerCar_Script.disableControls = false;
                    Timer_Script.disableControls = false;
                    Application.LoadLevel("GamePlayScene");
                    restarted = false;
                    paused = false;

                    // packageBarWidth is static and outlives the scene load, so it is reset to
                    // full for the new round.
                    PlayerCar_Script.packageBarWidth = 315;
                }
                if (called_mainMenu)
                {
                    Time.timeScale = 1;
                    PlayerCar_Script.disableControls = false;
                    Timer_Script.disableControls = false;
                    Application.LoadLevel("Mainmenu");
                    called_mainMenu = false;
                    paused = false;
                    PlayerCar_Script.packageBarWidth = 315;
                }
            }
            else if (!PlayerCar_Script.disableControls)
            {
                // This branch runs only when not paused and controls are enabled. Pressing the
                // button also stores showStartApp as 1 and locks the timer's controls.
                if (GUI.Button(new Rect(935, 196, 89, 77), string.Empty, GUI.skin.GetStyle("btnPause")))
                {
                    PlayerPrefs.SetInt("showStartApp",1);
                    paused = true;
                    PlayerCar_Script.disableControls = true;
                    Timer_Script.disableControls = true;
                }
            }
        }

        // Restores the saved matrix so later GUI drawing is not scaled by this one.
        GUI.matrix = oldMat;
    }
}

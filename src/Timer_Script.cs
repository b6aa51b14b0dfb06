using UnityEngine;
using System;

public class Timer_Script : MonoBehaviour
{
		private float originalWidth = 1024;  // define here the original resolution
		private float originalHeight = 768; // you used to create the GUI contents 
		private Vector3 scale;
		public GUISkin skin;
		public GUISkin mainSkin;
		public Font textFont;
		public Color timeFontColor;
		private int displayMinutes;
		private int displaySeconds;
		private int displayFractionSeconds;
		private string timeLimitText;
		[NonSerialized]
		public static bool disableControls = false;
		[NonSerialized]
		public static float timeLimit = 0.0f;
		public Texture bgTimeTexture;
		public GUIStyle timerTextStyle;

		#region Default
		public virtual void Start ()
		{
				// roundSize runs from 1 to 30, so level 31 counts as 1. Level 10 gets 300 - 35 =
				// 265 seconds and level 30 gets 195.
				int roundSize = SettingsGame.GetGameLevel () % 30 == 0 ? 30 : SettingsGame.GetGameLevel () % 30;
				timeLimit = 300.0f - roundSize * 3.5f;
				// Resets timeScale so deltaTime counts down at normal speed even if it was left
				// changed.
				Time.timeScale = 1f;
		}

		public virtual void Update ()
		{
				if (GameStart_Script.startGame) {
						// The count runs only after the game starts and can drop below zero.
						timeLimit -= Time.deltaTime;
				}	
				
		}
		#endregion

		#region Timer Handling
		/*
   * Timer Handling. Length of the timer and all the related functions are here.
   */
		public virtual void OnGUI ()
		{
				scale.x = Screen.width / originalWidth; // calculate hor scale
				scale.y = Screen.height / originalHeight; // this in vert scale
				scale.z = 1;
				Matrix4x4 svMat = GUI.matrix;

				// set the style
				GUI.skin = skin;

				// All rectangles below are in 1024 by 768 units, scaled to the screen.
				GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
				if (GameStart_Script.startGame && !disableControls) {
						GUI.DrawTexture (new Rect (753, 78, 271, 100), bgTimeTexture); 
						if (timeLimit > 0) {
								displayMinutes = (int)(timeLimit / 60);
								displaySeconds = (int)(timeLimit % 60);
								// For example, 125.37 seconds shows as 02:05:37.
								displayFractionSeconds = (int)((timeLimit * 100) % 100);
								timeLimitText = String.Format ("{0:00}:{1:00}:{2:00}", displayMinutes, displaySeconds, displayFractionSeconds);
								GUI.Label (new Rect (825, 140, 300, 300), timeLimitText, timerTextStyle);
						} else {
								// Once the time reaches zero, the label stops and the finish flag
								// is set every frame.
								GameFinish_Script.gameFinished = true;
						}
				}

				GUI.matrix = svMat; // restore matrix before returning
		}//*End - OnGUI
		#endregion
}

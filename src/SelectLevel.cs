/*
 * Draws a level-select grid with immediate-mode GUI, 15 buttons per page over two pages. Start
 * reads the unlocked level count and the saved star digit of each unlocked level into levelStars,
 * and OnGUI reloads those digits after a page change. Each unlocked level gets a button styled by
 * its star count, and clicking one sends SetGameLevel to SettingsGame and loads LoadingScene.
 * Higher levels show a lock button that only logs, and Escape or the back button returns to
 * Mainmenu.
 */
using UnityEngine;
using System;

public class SelectLevel : MonoBehaviour
{
		public GUISkin mainSkin;
		public Texture bgTexture;
		public Font textFont;
		ManagerSound mySoundManager;
		ManagerMusic myMusicManager;
		SettingsGame settingsGame;
		public Font levelNumberFont;
		public Color levelFontColor;

		/// <summary>
		/// paging is the first level number on the shown page, 1 or 16; pagingNew keeps the value
		/// seen on the last GUI pass so OnGUI can detect a switch.
		/// </summary>
		internal int paging;
		internal int pagingNew;

		/// <summary>
		/// level is the count of unlocked levels; levelStars[i] holds the star digit of level i.
		/// </summary>
		internal int level;
		internal UnityScript.Lang.Array levelStars;

		public SelectLevel ()
		{
				paging = 1;
				pagingNew = paging;
				levelStars = new UnityScript.Lang.Array ();
		}

		#region Default
		public virtual void Start ()
		{
				myMusicManager = (ManagerMusic)FindObjectOfType (typeof(ManagerMusic));
				mySoundManager = (ManagerSound)FindObjectOfType (typeof(ManagerSound));
				settingsGame = (SettingsGame)FindObjectOfType (typeof(SettingsGame));
				level = SettingsGame.GetGameLevelsUnlocked (); 
				// Index 0 is filled so level numbers index levelStars directly.
				levelStars [0] = 0;
				print ("---- SelectLevel - Level: " + SettingsGame.GetGameLevel () + "  LevelUnlocked: " + level);
				// The saved star string needs at least level characters, since GetTextOfLineNumber
				// throws past its end.
				for (int i = 1; i <= level; i++) {
						levelStars [i] = ReadWriteFile.GetTextOfLineNumber (i); 
				}
		}//*End - Start

		public virtual void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.LoadLevel ("Mainmenu");
				}
		}
		#endregion

		public virtual void OnGUI ()
		{
				// Star digits are read again only on a page switch, not on every GUI pass.
				if (pagingNew != paging) {
						print ("Paging changed: " + paging);
						pagingNew = paging;
						for (int i = 1; i <= level; i++) {
								levelStars [i] = ReadWriteFile.GetTextOfLineNumber (i); 
						}
				}
				//------------------ Skin Font Style ---------------
				GUI.skin = mainSkin;
				// Font sizes follow screen width with integer division: at 1080 wide, heading 67,
				// normal text and labels 45, buttons 30.
				GUI.skin.GetStyle ("HeadingTextFont").fontSize = Screen.width / 16;
				GUI.skin.GetStyle ("NormalTextFont").fontSize = Screen.width / 24;
				GUI.skin.label.fontSize = GUI.skin.GetStyle ("NormalTextFont").fontSize;
				GUI.skin.button.fontSize = Screen.width / 35;

				//------------------ Background ---------------
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), bgTexture, ScaleMode.StretchToFill, true, 10.0f);
		
				//--------------------- Back Button --------------- 
				if (GUI.Button (new Rect (2, Screen.height / 1.13f, Screen.width / 12, Screen.width / 12), "", GUI.skin.GetStyle ("btnBack"))) {
						mySoundManager.SendMessage ("BtnClickSoundPlay"); 
						Application.LoadLevel ("Mainmenu");
				}

				GUI.skin.GetStyle ("LevelLock").fontSize = Screen.width / 24;
				GUI.skin.GetStyle ("star0").fontSize = Screen.width / 26; 
				GUI.skin.GetStyle ("star1").fontSize = Screen.width / 26; 
				GUI.skin.GetStyle ("star2").fontSize = Screen.width / 26; 
				GUI.skin.GetStyle ("star3").fontSize = Screen.width / 26; 
				// At 1080 by 1920, sizeBtn is 120 and startPosX is 540 - 240 - 140.4 = 159.6.
				int sizeBtn = Screen.width / 9;
				float startPosX = Screen.width / 2 - 2 * sizeBtn - Screen.width * 0.13f;
				float startPosY = Screen.height / 2.02f - 1 * sizeBtn - Screen.width * 0.001f;
				float moveX = startPosX;
				float moveY = startPosY;
				int number = 0;
				
				// Page 1 numbers its buttons from 1 and shows a right arrow that jumps to 16; any
				// other page numbers from paging and shows a left arrow back to 1.
				if (paging == 1) { 
						number = paging;
						if (GUI.Button (new Rect (Screen.width - Screen.width / 13 - Screen.width / 30 - 15, Screen.height / 1.93f, Screen.height / 6.7f, Screen.height / 6.7f), "", GUI.skin.GetStyle ("btnRightArrow"))) {
								mySoundManager.SendMessage ("BtnClickSoundPlay"); 
								paging = 16;
						}
				} else { 
						number = paging;
						if (GUI.Button (new Rect (Screen.width / 30, Screen.height / 1.93f, Screen.height / 6.7f, Screen.height / 6.7f), "", GUI.skin.GetStyle ("btnLeftArrow"))) {
								mySoundManager.SendMessage ("BtnClickSoundPlay"); 
								paging = 1;
						}
				}
		
				// Three rows of five cells: X moves 15% of screen width per column and Y 11.8% per
				// row, and number advances for every cell, locked or not.
				for (int i = 0; i < 3; i++) {
						for (int j = 0; j < 5; j++) {
								// For an unlocked level the star0 to star3 style shows its saved
								// digit; a digit outside 0 to 3 leaves the cell empty.
								if (number <= level) {
										switch ((int)levelStars [number]) { 
										case 0:
												if (GUI.Button (new Rect (moveX, moveY, sizeBtn, sizeBtn), "" + number, GUI.skin.GetStyle ("star0"))) {
														print ("Load Level Number: " + number + "  ==== UnLocked");
														// The chosen level is handed to SettingsGame before
														// LoadingScene loads.
														settingsGame.SendMessage ("SetGameLevel", number);
														Application.LoadLevel ("LoadingScene");
												}
												break;
										case 1:
												if (GUI.Button (new Rect (moveX, moveY, sizeBtn, sizeBtn), "" + number, GUI.skin.GetStyle ("star1"))) {
														print ("Load Level Number: " + number + "  ==== UnLocked");
														settingsGame.SendMessage ("SetGameLevel", number);
														Application.LoadLevel ("LoadingScene");
												}
												break;
										case 2:
												if (GUI.Button (new Rect (moveX, moveY, sizeBtn, sizeBtn), "" + number, GUI.skin.GetStyle ("star2"))) {
														print ("Load Level Number: " + number + "  ==== UnLocked");
														settingsGame.SendMessage ("SetGameLevel", number);
														Application.LoadLevel ("LoadingScene");
												} 
												break;
										case 3:
												if (GUI.Button (new Rect (moveX, moveY, sizeBtn, sizeBtn), "" + number, GUI.skin.GetStyle ("star3"))) {
														print ("Load Level Number: " + number + "  ==== UnLocked");
														settingsGame.SendMessage ("SetGameLevel", number);
														Application.LoadLevel ("LoadingScene");
												}
												break;
										default:
												break;
										}
								} else {
										// Cells past the unlocked count show the lock style, and a
										// click on one only logs.
										if (GUI.Button (new Rect (moveX, moveY, sizeBtn, sizeBtn), "", GUI.skin.GetStyle ("LevelLock"))) {
												print ("Load Level Number: " + number + "  ---- Locked");
										}
								}
								moveX = moveX + (Screen.width) * 0.15f;
								number++;
						}
						moveX = startPosX;
						moveY = moveY + ((Screen.width) * 0.118f);
				}
		}
}

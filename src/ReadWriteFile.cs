/*
 * Keeps per-level star counts as one string of single digits from SettingsGame.GetGameStarsValues,
 * one character per level, with level N at index N-1. Awake lets only one copy survive across
 * scenes by destroying itself when two objects tagged GameReadWrite exist, and Start marks the
 * survivor persistent. The static methods read, append or increment digits, and each change writes
 * the whole string back through SettingsGame.SetGameStarsValues.
 */
using UnityEngine;

public class ReadWriteFile : MonoBehaviour
{
		SettingsGame settingsGame;

		#region Awake & Start
		public virtual void Awake ()
		{
				int gameReadLength = GameObject.FindGameObjectsWithTag ("GameReadWrite").Length;
				// Exactly two tagged objects means a persisted copy already exists, so this one
				// removes itself; any other count keeps it.
				if (gameReadLength == 2) {
						print ("----------------------====== DELETE RWF ======-------------");
						Destroy (gameObject);
				} else {
						print ("----------------------====== RWF ======-------------");
				}		
		}

		public virtual void Start ()
		{
				print ("----------------------====== START RWF ======-------------");
				DontDestroyOnLoad (gameObject);
				InitializeValues ();
		}

		public virtual void InitializeValues ()
		{
				print ("----------------------====== INITIALIZING RWF ======-------------");
				settingsGame = (SettingsGame)FindObjectOfType (typeof(SettingsGame));
		}
		#endregion

		#region GameReadWriteFunctions
		public static int GetTextOfLineNumber (int lineNum)
		{
				string loadValue = SettingsGame.GetGameStarsValues ();
				// lineNum is 1-based, so with saved "0213" lineNum 3 reads index 2 and returns 1;
				// a lineNum past the string's end, or a character that is not a digit, makes this
				// throw.
				int returnNum = int.Parse (loadValue [lineNum - 1].ToString ());

				print ("GetTextOfLineNumber - Return: " + returnNum + " LineNum: " + lineNum + "  SavedData: " + loadValue);
				
				return returnNum;
		}//GetTextOfLineNumber

		public static int GetTextLengthOfLineNumber (int lineNum)
		{
				string loadValue = SettingsGame.GetGameStarsValues ();
				// Returns 1 whatever lineNum is, matching one character per level; the loaded
				// string is only logged.
				int returnNum = 1;
				print ("GetTextLengthOfLineNumber - Return: " + returnNum + " LineNum: " + lineNum + "  SavedData: " + loadValue);
				
				return returnNum;
		}//GetTextLengthOfLineNumber

		public static string GetTextOfFile ()
		{
				string loadValue = SettingsGame.GetGameStarsValues ();
				print ("GetTextOfFile - SavedData: " + loadValue);
				return loadValue;
		}//GetTextOfFile

		public static int GetLineCount ()
		{
				string loadValue = SettingsGame.GetGameStarsValues ();
				print ("GetLineCount - Length: " + loadValue.Length + " SavedData: " + loadValue);
				// The string length is the number of levels with a saved value, since each level
				// takes one character.
				return loadValue.Length;
		}//GetLineCount

		public static void AddOneToLineNumber (int lineNum)
		{
				string loadValue = SettingsGame.GetGameStarsValues ();
				print ("AddOneToLineNumber:Before - Length: " + loadValue.Length + "  SavedData: " + SettingsGame.GetGameStarsValues ());
				string newString = string.Empty;
				// A lineNum past the end appends "1" as a new entry instead of incrementing, so
				// "21" with lineNum 3 becomes "211"; only one character is appended however far
				// past the end lineNum is.
				if (loadValue.Length < lineNum) {
						newString = loadValue + "1";
				} else {
						// Otherwise the string is rebuilt one digit at a time, each read again
						// through GetTextOfLineNumber, with 1 added at index lineNum-1: "021" with
						// lineNum 2 becomes "031".
						for (int i = 0; i < loadValue.Length; i++) {
								if (i == lineNum - 1) {
										newString = newString + (GetTextOfLineNumber (lineNum) + 1).ToString ();
								} else {
										newString = newString + GetTextOfLineNumber (i + 1);
								}
						}
				}
				SettingsGame.SetGameStarsValues (newString);
				print ("AddOneToLineNumber:After - Length: " + loadValue.Length + "  NewString: " + newString + "  SavedData: " + SettingsGame.GetGameStarsValues ());


		}//AddOneToLineNumber

		public static void NewlyUnlockedLineNumber (int lineNum)
		{
				string loadValue = SettingsGame.GetGameStarsValues ();
				print ("NewlyUnlockedLineNumber:Before - Length: " + loadValue.Length + "  SavedData: " + SettingsGame.GetGameStarsValues ());
				string newString = loadValue;
				// Appends "0" for a newly reached level only when lineNum is past the end;
				// existing digits stay as they are, and the string is written back in both cases.
				if (loadValue.Length < lineNum) {
						newString = loadValue + "0";
				}
				SettingsGame.SetGameStarsValues (newString);
				print ("NewlyUnlockedLineNumber:After - Length: " + loadValue.Length + "  NewString: " + newString + "  SavedData: " + SettingsGame.GetGameStarsValues ());
		}//NewlyUnlockedLineNumber
		#endregion
}

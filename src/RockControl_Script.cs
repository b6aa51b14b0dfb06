/*
 * Enables hurdle objects for the level read from SettingsGame. Levels 26 to 30 enable fixed
 * subsets and destroy nothing, levels 1 and 2 enable none, and every other level enables one
 * hurdle chosen in a cycle of four, then destroys each hurdle left inactive.
 */
using UnityEngine;
public class RockControl_Script : MonoBehaviour
{
		public GameObject[] hurdles;

		#region Hurdles Handling
		public virtual void Start ()
		{
				int gameLevel = SettingsGame.GetGameLevel ();
				if (gameLevel == 30) {
						for (int i = 0; i < hurdles.Length; i++) {
								hurdles [i].SetActive (true);
						}
						return;
				} else if (gameLevel == 29) {
						for (int i = 0; i < hurdles.Length - 1; i++) {
								hurdles [i].SetActive (true);
						}
						return;
				} else if (gameLevel == 28) {
						for (int i = 1; i < hurdles.Length; i++) {
								hurdles [i].SetActive (true);
						}
						return;
				} else if (gameLevel == 27) {
					// Levels 26 and 27 use indexes up to 3, so hurdles needs at least four
					// entries.
					hurdles [0].SetActive (true);
					hurdles [3].SetActive (true);
					return;
				}else if (gameLevel == 26) {
					hurdles [1].SetActive (true);
					hurdles [2].SetActive (true);
					return;
				}
				if (gameLevel == 2 || gameLevel == 1) {
						return;
				}
				hurdlesToLoad ();
		}//Start ()

		public virtual void Update ()
		{	
				
		}//Update ()

		public virtual void hurdlesToLoad ()
		{
				// Level 7 gives 7 % 4 = 3, index 2; level 8 gives remainder 0, which counts as 4,
				// index 3.
				int hurdlesToLoadIndex = (SettingsGame.GetGameLevel () % 4 == 0 ? 4 : SettingsGame.GetGameLevel () % 4) - 1;
				hurdles [hurdlesToLoadIndex].SetActive (true);
				DestroyOthers (hurdles);
		}//hurdlesToLoad ()

		public virtual void DestroyOthers (GameObject[] goArr)
		{
				foreach (GameObject go in goArr) {
						// The hurdle just enabled is active, so it survives; only the inactive
						// ones are destroyed.
						if (go.active == false) {
								Destroy (go);
						}
				}
		}//DestroyOthers ()
		#endregion
}

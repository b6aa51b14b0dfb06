/*
 * Chooses the player car from the current level, stores that choice in SettingsGame, activates the
 * matching entry in cars and destroys the ones still inactive.
 */
using UnityEngine;

public class Garage : MonoBehaviour
{
    public GameObject[] cars;
    private SettingsGame settingsGame;

    // Use this for initialization
    void Start()
    {
        settingsGame = FindObjectOfType(typeof(SettingsGame)) as SettingsGame;
        // Order matters: CarToLoad reads the selected car number that CarForThisLevel has just
        // sent, and SendMessage runs the setter immediately.
        CarForThisLevel();
        CarToLoad();
    }

    void CarToLoad()
    {
        int carIndex = SettingsGame.GetSelectedCarNum() - 1;
        cars[carIndex].SetActive(true);
        DestroyOthers(cars);
    }

    void CarForThisLevel()
    {
        // Levels below 10 use car 1, levels 10 to 16 car 2, levels 17 to 24 car 3, and levels from
        // 25 upward car 4.
        if (SettingsGame.GetGameLevel() < 10)
        {
            settingsGame.SendMessage("SetSelectedCarNum", 1);
        }
        else if (SettingsGame.GetGameLevel() >= 10 && SettingsGame.GetGameLevel() < 17)
        {
            settingsGame.SendMessage("SetSelectedCarNum", 2);
        }
        else if (SettingsGame.GetGameLevel() >= 17 && SettingsGame.GetGameLevel() < 25)
        {
            settingsGame.SendMessage("SetSelectedCarNum", 3);
        }
		else
        {
            settingsGame.SendMessage("SetSelectedCarNum", 4);
        }
    }

    void DestroyOthers(GameObject[] goArr)
    {
        foreach (GameObject go in goArr)
        {
            if (go.active == false) Destroy(go);
        }
    }
}

/*
 * Keeps only the back collider and finish spot for the current level, and destroys the entries in
 * both arrays that are still inactive.
 */
using UnityEngine;

public class GameOverSpotCollection : MonoBehaviour
{
    public GameObject[] startingPositionBackColliders;
    public GameObject[] finishSpots;

    // Use this for initialization
    void Start()
    {
        spotToLoad();
    }

    void spotToLoad()
    {
        // Levels cycle through six spots: level 7 gives index 0, and level 12 gives 5.
        int spotIndex = (SettingsGame.GetGameLevel() % 6 == 0)? 5 :(SettingsGame.GetGameLevel() % 6 - 1);
        startingPositionBackColliders[spotIndex].SetActive(true);
        finishSpots[spotIndex].SetActive(true);
        DestroyOthers(startingPositionBackColliders);
        DestroyOthers(finishSpots);
    }

    void DestroyOthers(GameObject[] goArr)
    {
        foreach (GameObject go in goArr)
        {
            if (go.active == false) Destroy(go);
        }
    }
}

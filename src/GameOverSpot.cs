using UnityEngine;

/// <summary>
/// Finish zone. The selected car must stay inside it until timeLeft runs out, and then the game is
/// flagged as finished.
/// </summary>
public class GameOverSpot : MonoBehaviour
{
    internal float timeLeft = 40;
    private string carName;

    // Use this for initialization
    void Start()
    {
        SetActiveCarName();
    }

    void OnTriggerStay(Collider collision)
    {
        // The child at index (selected car number - 1) under the colliding root must be the active
        // car. Any other object in the trigger, or a root with fewer children, does not count down
        // the timer.
        if (collision.transform.root.childCount >= SettingsGame.GetSelectedCarNum() &&
            collision.transform.root.GetChild(SettingsGame.GetSelectedCarNum() - 1).name == carName)
        {
            // The timer is not reset when the car leaves, so time spent inside the zone adds up
            // across visits.
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0)
            {
                print("Reached to finished ----------- ");
                GameFinish_Script.gameFinished = true;
            }
        }
    }

    /// <summary>
    /// Car numbers 1 to 4 map to PlayerCar01 to PlayerCar04. Any other number leaves carName null,
    /// so no collider ever matches.
    /// </summary>
    void SetActiveCarName()
    {
        switch (SettingsGame.GetSelectedCarNum() - 1)
        {
            case 0:
                carName = "PlayerCar01";
                break;

            case 1:
                carName = "PlayerCar02";
                break;

            case 2:
                carName = "PlayerCar03";
                break;

            case 3:
                carName = "PlayerCar04";
                break;

            default:
                print("------- GameOverSpot - Should not run");
                break;
        }
    }
}

/*
 * Shows the current level's package and ends the game once the shared package bar falls below half
 * of its full 315 width. Each instance takes 52 off that width the first time it hits the terrain.
 */
using System;
using UnityEngine;

[Serializable]
public class PackageControl_Script : MonoBehaviour
{
    public bool firstEncounter = true;

    public GameObject[] packages;


    public virtual void Start()
    {
    }


    public virtual void Update()
    {
        packageToLoad();
        // Four deductions from 315 give 263, 211, 159 and then 107. Only the fourth falls below
        // 157.5 and sets gameFinished.
        if (PlayerCar_Script.packageBarWidth >= 157.5)
            return;
        GameFinish_Script.gameFinished = true;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.name == "Terrain") packageBarStatus();
    }

    public virtual void packageBarStatus()
    {
        if (firstEncounter)
        {
            // The width is only lowered while above 52, and firstEncounter stops later bounces
            // from deducting again.
            if (PlayerCar_Script.packageBarWidth > 52) PlayerCar_Script.packageBarWidth -= 52;

            firstEncounter = false;
        }
    }

    public virtual void packageToLoad()
    {
        // Maps levels onto seven packages in a cycle: level 3 gives index 2, level 7 gives 6, and
        // level 8 wraps to 0.
        var gameLevel = SettingsGame.GetGameLevel()%7 == 0 ? 6 : SettingsGame.GetGameLevel()%7 - 1;

        packages[gameLevel].SetActive(true);
    }
}

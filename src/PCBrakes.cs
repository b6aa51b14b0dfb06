/*
 * Draws the on-screen brake pedal and sets the static brakesApplied while a touch is on it.
 * PlayerCar_Script reads that flag to cancel forward drive and add drag. The pedal is shown only
 * while the game has started and controls are enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class PCBrakes : MonoBehaviour
{
    public GUITexture texBrake;
    public Texture2D[] texB;

    private Ray ray;
    [NonSerialized] public static bool brakesApplied;

    public virtual void Start()
    {
        texBrake.transform.gameObject.SetActive(false);
    }

    public virtual void Update()
    {
        if (GameStart_Script.startGame && !PlayerCar_Script.disableControls)
            texBrake.transform.gameObject.SetActive(true);
        else
            texBrake.transform.gameObject.SetActive(false);

        // The pedal is pressed while any touch is on it: the first such touch ends the search.
        if (Input.touches.Length > 0)
            for (var i = 0; i < Input.touchCount; i++)
                if (texBrake.HitTest(Input.GetTouch(i).position))
                {
                    // Index 1 is the pressed image and index 0 the released one, so texB needs at
                    // least two entries.
                    texBrake.texture = texB[1];
                    brakesApplied = true;
                    break;
                }
                else
                {
                    texBrake.texture = texB[0];
                    brakesApplied = false;
                }
        else
        {
            texBrake.texture = texB[0];
            brakesApplied = false;
        }
    }
}

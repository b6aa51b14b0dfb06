/*
 * Draws the on-screen reverse pedal and sets the static reverseApplied while a touch is on it.
 * PlayerCar_Script turns that flag into backward drive, overriding the other pedals. The pedal is
 * shown only while the game has started and controls are enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class PCReverse : MonoBehaviour
{
    public GUITexture texReverse;
    public Texture2D[] texRv;

    private Ray ray;
    [NonSerialized] public static bool reverseApplied;

    public virtual void Start()
    {
        texReverse.transform.gameObject.SetActive(false);
    }

    public virtual void Update()
    {
        if (GameStart_Script.startGame && !PlayerCar_Script.disableControls)
            texReverse.transform.gameObject.SetActive(true);
        else
            texReverse.transform.gameObject.SetActive(false);


        // The pedal is pressed while any touch is on it: the first such touch ends the search.
        if (Input.touches.Length > 0)
        {
            for (var i = 0; i < Input.touchCount; i++)
                if (texReverse.HitTest(Input.GetTouch(i).position))
                {
                    // Index 1 is the pressed image and index 0 the released one, so texRv needs at
                    // least two entries.
                    texReverse.texture = texRv[1];
                    reverseApplied = true;
                    break;
                }
                else
                {
                    texReverse.texture = texRv[0];
                    reverseApplied = false;
                }
        }
        else
        {
            texReverse.texture = texRv[0];
            reverseApplied = false;
        }
    }
}

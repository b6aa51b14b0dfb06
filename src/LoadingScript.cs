/*
 * Starts loading the gameplay scene in the background, and the Start coroutine waits until the
 * load finishes.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour
{
    // Use this for initialization
    IEnumerator Start()
    {
        AsyncOperation async = Application.LoadLevelAsync("GamePlayScene");
        yield return async;
    }
}

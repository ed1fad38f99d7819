/*
 * Waits for the end of the first frame after Start, then invokes LoadingSceneManager.evDone and
 * clears it so its handlers run only this once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InitLogEvCom : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(IStartCallback());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator IStartCallback()
    {
        yield return new WaitForEndOfFrame();
        LoadingSceneManager.evDone?.Invoke();
        LoadingSceneManager.evDone = null;
    }
}

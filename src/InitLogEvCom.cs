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
        // Waits until the end of the first frame before firing LoadingSceneManager.evDone.
        yield return new WaitForEndOfFrame();
        var ev = LoadingSceneManager.evDone;
        ev?.Invoke();
        LoadingSceneManager.evDone = null;
    }
}

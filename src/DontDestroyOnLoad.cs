using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {
    void Start()
    {
        // Marked in Start, not Awake, so a scene load before Start still destroys it.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

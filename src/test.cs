/*
 * Test behaviour that logs a vector dot product on Awake and draws a Clone button that loads a
 * GameObject from an asset bundle and instantiates it.
 */
using UnityEngine;

using System;

public class test : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
		Vector3 bullet_velocity = new Vector3 (0.0f, -0.15f, 0.0f);
		Vector3 arc_velocity = new Vector3 (-0.1f, 0.0f, 0.0f);
		// The two vectors are perpendicular, so the logged dot product is 0.
		Debug.Log ("Unity Call " + Vector3.Dot( bullet_velocity, arc_velocity ));
    }

    // Update is called once per frame
    void Update()
    {
    }

	static Action<UnityEngine.Object[]> finish;

	void OnGUI() 
	{
		if (GUI.Button (new Rect (50, 100, 50, 100), "Clone"))
		{
			string path = Application.streamingAssetsPath + "/test.assetbundle";
			AssetManager.Instance.LoadAsset<GameObject>( path, null, delegate(UnityEngine.Object[] objects){
				Debug.Log ("Unity Call Clone == " + Time.time);
				var obj = GameObject.Instantiate(objects[0] as GameObject);
			});
		}
    }
}

/*
 * Spawns fishCount copies of randomly chosen prefabs inside the box between spawnAreaMin and
 * spawnAreaMax, parents them under this object and links each FlockCtrl back to this manager. A
 * coroutine then refreshes flockCenter and flockVelocity every updateInterval seconds from a
 * random sample of the fish. Those shared values, together with separators, attractor and the
 * factor fields, drive the steering of every FlockCtrl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlockManager : MonoBehaviour {

    public GameObject[] fishePrefabs = null;
    public int fishCount = 100;

    public Vector3 spawnAreaMax;
    public Vector3 spawnAreaMin;

    /// <summary>
    /// Number of random picks per refresh; picks can repeat, so the averages are estimates rather
    /// than exact means over the flock.
    /// </summary>
    public int updateSampleCount = 20;
    public float updateInterval = 0.2f;

    public Transform[] separators;
    public Transform attractor = null;
    /// <summary>
    /// Current pull weight read by each FlockCtrl; Start sets it to attractFactorNormal.
    /// </summary>
    [HideInInspector]
    public float attractFactor;
    public float attractFactorNormal = 1f;
    public float attractFactorOnClick = 15f;

    public float centerFactor = 0.5f;
    public float velocityFactor = 1f;
    public float randomness = 6f;

    [HideInInspector]
    public Vector3 flockCenter;
    [HideInInspector]
    public Vector3 flockVelocity;

    private List<GameObject> _fishes;
    private List<Rigidbody> _fisheRigidBodies;
    private Camera _mainCam = null;
    private float _prevAttractFactor = 0.0f;

	// Use this for initialization
	void Start () {

        _fishes = new List<GameObject>();
        _fisheRigidBodies = new List<Rigidbody>();

        _mainCam = Camera.main;
        attractFactor = attractFactorNormal;

        flockCenter = transform.position;
        flockVelocity = Vector3.zero;

        var rangeOffset = spawnAreaMax - spawnAreaMin;

        for (int i=0; i<fishCount; ++i)
        {
            // Each axis scales by Random.value in [0,1], so the point lies in the axis-aligned box
            // from spawnAreaMin to spawnAreaMax.
            var spawnPos = new Vector3(rangeOffset.x*Random.value, rangeOffset.y*Random.value, rangeOffset.z*Random.value) + spawnAreaMin;
            int fishIndex = Random.Range(0, fishePrefabs.Length);

            var fish = GameObject.Instantiate (fishePrefabs[fishIndex], spawnPos, Quaternion.identity);

            fish.transform.parent = transform;
            var flockCtrl = fish.GetComponent<FlockCtrl>();
            // Link the fish to this manager and enable its controller so its steering can read the
            // shared flock data.
            flockCtrl.flockManager = this;
            flockCtrl.enabled = true;
            _fishes.Add (fish);
            _fisheRigidBodies.Add (fish.GetComponent<Rigidbody>());
        }

        StartCoroutine (UpdateFlockData());
    }
	
	// Update is called once per frame
	void Update () {

	}
    

    IEnumerator UpdateFlockData()
    {
        while(true)
        {
            Vector3 tempCenter = Vector3.zero;
            Vector3 tempVelocity = Vector3.zero;

            for (int i=0; i<updateSampleCount; ++i)
            {
                int index = Random.Range(0, _fishes.Count);

                tempCenter += _fishes[index].transform.position;
                tempVelocity += _fisheRigidBodies[index].velocity;
            }

            // Divides by the sample count, not the fish count; e.g. 20 sampled positions are
            // summed, then divided by 20.
            flockCenter = tempCenter / updateSampleCount;
            flockVelocity = tempVelocity / updateSampleCount;

            yield return new WaitForSeconds(updateInterval);
        }          
    }
}

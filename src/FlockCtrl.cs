/*
 * Steers one flock member. At random intervals a coroutine nudges the Rigidbody velocity toward
 * the shared flock center, attractor and average velocity held by FlockManager, adds random jitter
 * and a push away from nearby separator transforms, then clamps the speed between min and max.
 * Each physics step turns the body to face its motion. flockManager must be set before the first
 * velocity update reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Collider))]
public class FlockCtrl : MonoBehaviour {

    public FlockManager flockManager = null;
    private Rigidbody _rb = null;

    /// <summary>
    /// Bounds in seconds of the random wait between velocity updates.
    /// </summary>
    public float maxUpdateInterval = 0.5f;
    public float minUpdateInterval = 0.3f;
    public float maxVelocity = 5f;
    public float minVelocity = 2f;
    public float separateVelocity = 10f;
    public float separatorMinDistance = 0.3f;
    public float separatorMaxDistance = 1.5f;


    // Use this for initialization
    void Start () {

        _rb = GetComponent<Rigidbody>();
        _rb.velocity = Random.onUnitSphere * Random.Range(minVelocity, maxVelocity);

        StartCoroutine (UpdateSpeed ());
    }
	
    // Update is called once per frame
    void Update () {
		
    }

    void FixedUpdate()
    {
        // Skip near-zero velocity (speed below about 0.32), where LookRotation would give an
        // unstable facing.
        if (_rb.velocity.sqrMagnitude > 0.1f)
        {
            var rot = Quaternion.LookRotation (_rb.velocity, Vector3.up);
            _rb.MoveRotation(rot);
        }
    }

    IEnumerator UpdateSpeed()
    {
        while (true)
        {
            float waitTime = Random.Range(minUpdateInterval, maxUpdateInterval);
            yield return new WaitForSeconds(waitTime);

            // Steering acts as an acceleration scaled by Time.deltaTime, which here is the current
            // frame's delta, not the coroutine's wait time.
            _rb.velocity += CalculateNewVelocity()*Time.deltaTime;
            var speed = _rb.velocity.magnitude;

            // Clamp speed into [minVelocity, maxVelocity] and keep the direction; e.g. speed 7
            // with the default max of 5 becomes 5 along the same heading.
            if (speed > maxVelocity)
            {
                _rb.velocity = _rb.velocity.normalized * maxVelocity;
            }
            else if (speed < minVelocity)
            {
                _rb.velocity = _rb.velocity.normalized * minVelocity;
            }
        }
    }

    private Vector3 CalculateNewVelocity()
    {
        Vector3 centerDir = flockManager.flockCenter - transform.position;
        Vector3 moveDir;
        if (flockManager.attractor)
        {
            moveDir = flockManager.attractor.position - transform.position;
        }
        else
        {
             moveDir = Vector3.zero;
        }
        
        Vector3 avoidanceDir = Vector3.zero;
        for (int i=0; i<flockManager.separators.Length; ++i)
        {
            var full = transform.position - flockManager.separators[i].position;
            float curDistance = full.magnitude;

            // Separators farther away than separatorMaxDistance contribute nothing.
            if (curDistance > separatorMaxDistance)
            {
                continue;
            }

            var direction = full/curDistance;
            // Push strength falls linearly from separateVelocity at separatorMinDistance or closer
            // to 0 at separatorMaxDistance; with the defaults, a separator 0.9 away gives
            // (1.5-0.9)/(1.5-0.3)*10 = 5.
            curDistance = Mathf.Max(Mathf.Min(curDistance, separatorMaxDistance), separatorMinDistance);

            avoidanceDir += direction*(separatorMaxDistance-curDistance)/(separatorMaxDistance-separatorMinDistance)*separateVelocity;

        }

        Debug.DrawLine (this.transform.position, this.transform.position + avoidanceDir);
        
        // Weighted sum of the steering terms; the factors are read from the manager on every
        // update, so changing attractFactor there changes the pull toward the attractor at once.
        return centerDir*flockManager.centerFactor + moveDir*flockManager.attractFactor 
                + flockManager.flockVelocity*flockManager.velocityFactor + Random.onUnitSphere * flockManager.randomness
                + avoidanceDir;
    }
}

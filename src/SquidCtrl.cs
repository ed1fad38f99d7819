/*
 * Moves a single creature by physics. Each fixed step adds a wandering target velocity that
 * changes at random intervals, a pull toward the attractor and a push away from obstacles ahead,
 * then clamps the speed and eases the rotation toward the heading. While the screen is touched,
 * the attractor moves to the touched point, or to a fixed distance along the touch ray, and the
 * stronger on-click speed settings apply. Smoke particles are emitted while the attractor's
 * collider overlaps this object's trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class SquidCtrl : MonoBehaviour {

    
    public float minVelocity = 0.2f;
    public float maxVelocity = 1.0f;
    public float onClickMaxVelocity = 1.5f;

    public float targetSpeedMultiplier = 0.8f;
    public float onClickTargetSpeedMultiplier = 0.2f;
    public float turnSpeedMultiplier = 0.8f;
    public float attractSpeedMultiplier = 0.8f;
    public float onClickAttractSpeedMultiplier = 1.0f;

    public float animSpeedMultiplier = 3f;

    /// <summary>
    /// Range in seconds for how long a wandering target velocity is kept before a new one is drawn.
    /// </summary>
    public float minSpeedChangeTime = 4f;
    public float maxSpeedChangeTime = 8f;

    /// <summary>
    /// Length of the forward ray used for obstacle avoidance.
    /// </summary>
    public float detectDistance = 0.4f;

    public Transform attractor = null;

    public Animator animator;
    public float rayHitMaxDistance = 4f;

    public ParticleSystem smoke;

    private Rigidbody _rb = null;
    private Vector3 _targetVelocity;
    private Vector3 _turnVelocity;
    private Vector3 _attractVelocity;
    /// <summary>
    /// Working copies of the speed settings, which Update switches between the normal and on-click
    /// values every frame.
    /// </summary>
    private float _maxVelocity;
    private float _attractSpeedMultiplier;
    private float _targetSpeedMultiplier;

    private Quaternion _targetRotation;
    private Vector3 _prevPos;
    private float _remainingTime;

    private ParticleSystem.EmissionModule _emission;

    // Use this for initialization
    void Start () {
        _rb = GetComponent<Rigidbody>();
        _targetRotation = Quaternion.identity;
        _maxVelocity = maxVelocity;
        _attractSpeedMultiplier = attractSpeedMultiplier;
        _targetSpeedMultiplier = targetSpeedMultiplier;
        _prevPos = transform.position;

        _emission = smoke.emission;
        _emission.rateOverTime = 0f;

    }
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

            RaycastHit hit = new RaycastHit();
            // Only colliders on the Default layer are hit; the layer index from NameToLayer is
            // shifted into a one-bit mask.
            int layerMask = 1<<LayerMask.NameToLayer("Default");

            if (Physics.Raycast(ray, out hit, rayHitMaxDistance, layerMask))
            {
                attractor.position = hit.point;
            }
            else
            {
                // With no hit within rayHitMaxDistance, place the attractor at that distance along
                // the touch ray, e.g. 4 units out with the default.
                attractor.position = ray.origin + ray.direction * rayHitMaxDistance;
            }
            _attractSpeedMultiplier = onClickAttractSpeedMultiplier;
            _maxVelocity = onClickMaxVelocity;
            _targetSpeedMultiplier = onClickTargetSpeedMultiplier;
        }
        else
        {
            _attractSpeedMultiplier = attractSpeedMultiplier;
            _maxVelocity = maxVelocity;
            _targetSpeedMultiplier = targetSpeedMultiplier;
        }
	}

    void FixedUpdate()
    {
        _updateTargetVelocity();
        _updateAttractVelocity();
        _updateTurnVelocity();

        // The sum of the three steering terms acts as an acceleration over the fixed step and is
        // applied before clamping.
        _rb.velocity += Time.deltaTime * (_targetVelocity + _attractVelocity + _turnVelocity);

        _rb.velocity = _limitSpeed(_rb.velocity, _maxVelocity, minVelocity);

        // Animation plays faster as speed rises; e.g. at 0.5 units/s with a multiplier of 3, the
        // animator speed is 2.5.
        animator.speed = 1f + _rb.velocity.magnitude * animSpeedMultiplier;


        _targetRotation = Quaternion.LookRotation(_rb.velocity, Vector3.up);
        // Move 10% of the way toward the heading each fixed step, so turns are smoothed rather
        // than snapped.
        _rb.MoveRotation(Quaternion.Slerp(_rb.rotation, _targetRotation, 0.1f));

        _prevPos = transform.position;
    }


    void _updateTurnVelocity()
    {
        RaycastHit hit = new RaycastHit();
        bool turn = false;
        Vector3 turnDirAvg = Vector3.zero;

        Ray ray = new Ray(transform.position, transform.forward);

        int layerMask = 1<<LayerMask.NameToLayer("Default");

        if (Physics.Raycast(ray, out hit, detectDistance, layerMask))
        {
            turn = true;

            Debug.DrawRay (ray.origin, ray.direction*detectDistance);
            Debug.DrawRay (hit.point, hit.normal);

            // Steer along the hit surface's normal, away from the obstacle; normalizing it leaves
            // turnSpeedMultiplier alone to set the strength.
            turnDirAvg += hit.normal;
            turnDirAvg.Normalize();
        }

        if (turn)
        {
            Debug.DrawRay (transform.position, turnDirAvg);
            _turnVelocity = turnDirAvg * turnSpeedMultiplier;
        }
        else
        {
            _turnVelocity = Vector3.zero;
        }
        
    }


    void _updateAttractVelocity()
    {
        if (attractor)
        {
            // The direction to the attractor is normalized, so the pull strength does not grow
            // with distance.
            _attractVelocity = (attractor.position - this.transform.position).normalized;
            _attractVelocity *= _attractSpeedMultiplier;
        }
        else
        {
            _attractVelocity = Vector3.zero;
        }
    }


    Vector3 _limitSpeed (Vector3 speedVector, float max, float min)
    {
        float speed = speedVector.magnitude;
        // Keeps the direction and rescales the magnitude into [min, max]; e.g. a length of 2 with
        // a max of 1.5 becomes 1.5.
        if (speed > max)
        {
            return speedVector/speed*max;
        }
        else if (speed < min)
        {
            return speedVector/speed*min;
        }
        else
        {
            return speedVector;
        }
    }
    

    void _updateTargetVelocity()
    {
        _remainingTime -= Time.deltaTime;

        // _remainingTime starts at 0, so the first fixed step draws a target velocity immediately.
        if (_remainingTime <= 0)
        {
            _remainingTime = UnityEngine.Random.Range(minSpeedChangeTime, maxSpeedChangeTime);
            _targetVelocity = Random.onUnitSphere * _targetSpeedMultiplier;
        }
    }


    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject == attractor.gameObject)
        {
            // Emit smoke at 100 particles per second while the attractor overlaps; OnTriggerExit
            // sets the rate back to 0.
            _emission.rateOverTime = 100f;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject == attractor.gameObject)
        {
            _emission.rateOverTime = 0f;
        }
    }
}

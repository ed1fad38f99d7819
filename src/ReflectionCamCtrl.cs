/*
 * Drives a second camera as the mirror image of the main camera across the horizontal plane y =
 * waterPosY, copying the main camera's field of view and clip planes every frame.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ReflectionCamCtrl : MonoBehaviour {

    public float waterPosY;
    private Camera _cam;
    private Camera _mainCam;

    // Use this for initialization
    void Start () {

        _cam = GetComponent<Camera>();
        _mainCam = Camera.main;
    }
	
	// Update is called once per frame
	void Update () {
		
        _cam.fieldOfView = _mainCam.fieldOfView;
        _cam.nearClipPlane = _mainCam.nearClipPlane;
        _cam.farClipPlane = _mainCam.farClipPlane;

        var mainCamTrans = _mainCam.transform;
        var mainCamPos = mainCamTrans.position;
        // Reflect the height across the plane; e.g. a main camera 1 unit above a waterPosY of 0
        // puts this camera at y = -1.
        transform.position = new Vector3(mainCamPos.x, 2*waterPosY-mainCamPos.y, mainCamPos.z);

        var camForward = mainCamTrans.forward;
        var camUp = mainCamTrans.up;

        // Forward is mirrored by negating y, while up is the negated mirror of the main camera's
        // up, which turns this camera upside down relative to a plain reflection.
        transform.rotation = Quaternion.LookRotation(
            new Vector3(camForward.x, -camForward.y, camForward.z), 
            new Vector3(-camUp.x, camUp.y, -camUp.z)
        );
    }
}

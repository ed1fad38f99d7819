/*
 * Abstract base for the AR tracking managers. It holds the per-session state they share as public,
 * non-serialized fields, and declares the StartAR, UpdateAR, StopAR and ResetAR contract. InitAR
 * waits for the end of the current frame, asks the native plugin for Android camera access, and
 * calls StartAR only when the answer is 0.
 */
using System;

using System.Collections;

using System.Collections.Generic;


using UnityEngine;



namespace SeldeRa.InsightAR
{
public abstract class BaseManager : MonoBehaviour {
    [NonSerialized]
    public string m_algPath;
    [NonSerialized]
    public bool _sceneConfiguredForVideo = false;

    [NonSerialized]
    public int m_algType;

    [NonSerialized]
    public InsightARResult trackResult; //跟踪使用结果

    [NonSerialized]
    public FaceCallback faceResult;//脸型跟踪结果

    [NonSerialized]
    public bool _running;

    [NonSerialized]
    public int _videoWidth0;
    [NonSerialized]
    public int _videoHeight0;

    /// <summary>
    /// Unlike its neighbours this public flag is serialized by Unity, so a value set in the
    /// inspector is kept.
    /// </summary>
    public bool m_resetARing = false;

    [NonSerialized]
    public int currentSuccessCount = 0;
	[NonSerialized]
	public bool m_firstShowModel = true;
	
    [NonSerialized]
    public int maxSuccessCount = 5;

    public bool StartRunning
    {
        // Nothing in this class writes _running, so StartRunning reflects only what subclasses
        // set.
        get { return _running; }
    }

    public virtual void InitAR()
    {
        StartCoroutine(CoStart());
    }
    IEnumerator CoStart()
    {
        yield return new WaitForEndOfFrame();
        int getAuthorization = InsightARNativePluginStatic.getCameraAccessAndroid();
        // Any nonzero answer leaves AR unstarted, with no retry and no callback.
        if (getAuthorization == 0)
        {
            StartAR();
        }
 
    }
    public abstract void StartAR();

    public abstract void UpdateAR(); 

    public abstract void StopAR();
    public abstract void ResetAR();

}
}

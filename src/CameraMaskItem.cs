/*
 * Turns the per-frame tracker state passed to CameraStateHandler into one visible hint panel
 * (scan, success, failure, lost, file missing or camera permission) through SetModelMarkerState,
 * with DOTween fades and coroutines timing the transitions between them. The detecting, lost,
 * init-fail and hide-model timers add Time.deltaTime on each call, so their limits are seconds
 * only if the handler runs once per frame. oldAlgState holds the previous call's state and is
 * shared by every branch to detect when a state is entered. Exiting and restarting the scene go
 * through ARSceneManager, and InitExitItem wires the exit button and starts the one-time panel
 * fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using LuaFramework;
using SeldeRa.InsightAR;

public class CameraMaskItem : MonoBehaviour
{
    public Image imgCameramask;
    public Transform transNormal, transSuccess, tranFailure,tranLost,tranFileMissing,tranCameraAllow;
    public Image imgNormal, imgSuccess, imgFailure, imgPanel,imgBase,imgFaiureMask;
    public Text txtLost, txtFileMissing;
    public ButtonItem buttonItem;
    GameObject target;
    public enum modelMarkerState
    {
        success,
        failure,
        scan,
        lost,
        fileMissing,
        cameraAllow,
        none
    }
    string scanABPath = string.Empty;
    /// <summary>
    /// Seconds spent in the Detecting state; when it reaches modelMaxMarkerTime (12) the failure
    /// animation plays.
    /// </summary>
    float modelMarkerTime, modelMaxMarkerTime = 12;
    /// <summary>
    /// State seen on the previous CameraStateHandler call; a difference from the current state
    /// marks entry into it and resets that state's timer.
    /// </summary>
    InsightARState oldAlgState;
    /// <summary>
    /// Time since tracking stopped; after modelMaxFailStateTime (0.2 s) the model and its UI are
    /// hidden.
    /// </summary>
    float modelFailStateTime, modelMaxFailStateTime = 0.2f;
    bool bFaileToSuccess = true;
    public bool bHasCameraMask = false;
    /// <summary>
    /// True while the failure animation plays, which holds the detecting timer at zero so the
    /// animation cannot retrigger.
    /// </summary>
    bool bInFailure = false;

    /// <summary>
    /// Only the first Tracking call plays the success animation and fades in the camera mask.
    /// </summary>
    bool bFirstSuccess = true;
    /// <summary>
    /// Lets PanelFadeAnim fade the panel only once for the life of this component.
    /// </summary>
    bool bFirstEnterSuccess = true;
    /// <summary>
    /// Whether ShowModelAndUI(true) was the last request, so show and hide are sent only on a
    /// change rather than every frame.
    /// </summary>
    bool bModelUIShow = true;

    public System.Action evFileExit;
    bool bModelAnimShow = false;

    /// <summary>
    /// Countdown for the lost state: the scan restarts after 3 s without tracking.
    /// </summary>
    float modelLostTime, modelMaxLostTime = 3;
    /// <summary>
    /// Time allowed in the init-fail state before the scene is restarted.
    /// </summary>
    float modelFailTime, modelMaxFailTime = 3;

    /// <summary>
    /// Each hint property maps a bool to the active flag of one child object; the setters ignore an
    /// unassigned reference.
    /// </summary>
    public bool bNormal
    {
        get { return transNormal.gameObject.activeSelf; }
        set
        {
            if (transNormal != null)
            {
                transNormal.gameObject.SetActive(value);
            }
        }
    }


    public bool bSuccess
    {
        get { return transSuccess.gameObject.activeSelf; }
        set
        {
            if (transSuccess != null)
            {
                transSuccess.gameObject.SetActive(value);
            }
        }
    }

    public bool bFailure
    {
        get { return tranFailure.gameObject.activeSelf; }
        set
        {
            if (tranFailure != null)
            {
                tranFailure.gameObject.SetActive(value);
            }
        }
    }

    public bool bLost
    {
        get { return tranLost.gameObject.activeSelf; }
        set
        {
            if (tranLost != null)
            {
                tranLost.gameObject.SetActive(value);
            }
        }
    }

    public bool bBase
    {
        get { return imgBase.gameObject.activeSelf; }
        set
        {
            if (imgBase != null)
            {
                imgBase.gameObject.SetActive(value);
            }
        }
    }
    public bool bFileMissing
    {
        get { return tranFileMissing.gameObject.activeSelf; }
        set
        {
            if (tranFileMissing != null)
            {
                tranFileMissing.gameObject.SetActive(value);
            }
        }
    }

    public bool bCameraAllow
    {
        get { return tranCameraAllow.gameObject.activeSelf; }
        set
        {
            if (tranCameraAllow != null)
            {
                tranCameraAllow.gameObject.SetActive(value);
            }
        }
    }

    public bool bCameraMask
    {
        get { return imgCameramask.gameObject.activeSelf; }
        set
        {
            if (imgCameramask != null)
            {
                imgCameramask.gameObject.SetActive(value);
            }
        }
    }

    /// <summary>
    /// When false, ExitHandler ignores clicks on the exit button.
    /// </summary>
    bool bExitActive = true;
    public bool bExitItemActive {
        get {
            return bExitActive;
        }
        set {
            bExitActive = value;
        }
    }

    public Color colorPanel
    {
        get {
            return imgPanel.color;
        }
        set {
            if(imgPanel != null)
            {
                imgPanel.color = value;
            }
        }
    }

    public string strLost {
        get {
            return txtLost.text;
        }
        set {
            if(txtLost != null)
            {
                txtLost.text = value;
            }
        }
    }
    public string strFileMissing
    {
        get
        {
            return txtFileMissing.text;
        }
        set
        {
            if (txtFileMissing != null)
            {
                txtFileMissing.text = value;
            }
        }
    }
    public void OnClickFileExit()
    {
        if (evFileExit != null)
        {
            evFileExit();
        }
    }
    /// <summary>
    /// Sets buttonItem up as the exit button with a fixed 33 by 60 size and position, sends its
    /// clicks to ExitHandler, then starts the one-time panel fade. With no buttonItem assigned it
    /// returns before the fade as well.
    /// </summary>
    public void InitExitItem()
    {
        if (buttonItem == null)
            return;

        buttonItem.use = "exit";
        buttonItem.id = 1;
        button btn = new button();
        btn.use = buttonItem.use;
        btn.width = 33;
        btn.height = 60;
        btn.pos = new float[] { 0.0156f, 0.0375f };
        buttonItem.btn = btn;
        buttonItem.evClickBtn = ExitHandler;
        PanelFadeAnim();
    }

    public void ExitHandler(int id, button btn)
    {
        if (!bExitActive)
            return;

        ARSceneManager.Instance.Exit();
    }
    /// <summary>
    /// Tweens the panel's alpha to endValue over during seconds; the callback runs after a wait of
    /// the same length rather than on tween completion.
    /// </summary>
    public void FadePanelMask(float endValue,float during,Action ev = null)
    {
        if (imgPanel == null)
            return;

        StartCoroutine(IFadePanelMask(endValue, during, ev));
    }
    IEnumerator IFadePanelMask(float endValue, float during, Action ev)
    {
        imgPanel.DOFade(endValue, during);
        yield return new WaitForSeconds(during);
        if (ev != null)
            ev();
    }
    /// <summary>
    /// Runs only while the camera mask is hidden and activates it first, so repeated calls while it
    /// is shown start no extra fades.
    /// </summary>
    public void FadeCameraMask(float endValue, float during, Action ev = null)
    {
        if (imgCameramask == null || bCameraMask)
            return;

        bCameraMask = true;
        StartCoroutine(IFadeImageMask(imgCameramask,endValue, during, ev));
    }
    IEnumerator IFadeImageMask(Image image,float endValue, float during, Action ev)
    {
        image.DOFade(endValue, during);
        yield return new WaitForSeconds(during);
        if (ev != null)
            ev();
    }

    /// <summary>
    /// Every branch sets all seven panel flags, so one hint shows at a time; success, failure and
    /// scan also show the base image, and none hides everything.
    /// </summary>
    public void SetModelMarkerState(modelMarkerState state)
    {
        if (state == modelMarkerState.success)
        {
            bNormal = false;
            bFailure = false;
            bSuccess = true;
            bBase = true;
            bLost = false;
            bFileMissing = false;
            bCameraAllow = false;
        }
        else if (state == modelMarkerState.failure)
        {
            bNormal = false;
            bFailure = true;
            bSuccess = false;
            bBase = true;
            bLost = false;
            bFileMissing = false;
            bCameraAllow = false;
        }

        else if (state == modelMarkerState.scan)
        {
            bNormal = true;
            bFailure = false;
            bSuccess = false;
            bBase = true;
            bLost = false;
            bFileMissing = false;
            bCameraAllow = false;
        }
        else if (state == modelMarkerState.lost)
        {
            bNormal = false;
            bFailure = false;
            bSuccess = false;
            bBase = false;
            bLost = true;
            bFileMissing = false;
            bCameraAllow = false;
        }
        else if (state == modelMarkerState.fileMissing)
        {
            bNormal = false;
            bFailure = false;
            bSuccess = false;
            bBase = false;
            bLost = false;
            bFileMissing = true;
            bCameraAllow = false;
        }
        else if (state == modelMarkerState.cameraAllow)
        {
            bNormal = false;
            bFailure = false;
            bSuccess = false;
            bBase = false;
            bLost = false;
            bFileMissing = false;
            bCameraAllow = true;
        }
        else
        {
            bNormal = false;
            bFailure = false;
            bSuccess = false;
            bBase = false;
            bLost = false;
            bFileMissing = false;
            bCameraAllow = false;
        }
    }

    /// <summary>
    /// Does nothing when the two states are equal; otherwise newState is applied after during
    /// seconds. curState is the caller's value, not read from the panels.
    /// </summary>
    public void ChangeModelMarkerState(modelMarkerState curState, modelMarkerState newState, float during)
    {
        if (curState == newState)
            return;
        StartCoroutine(IChangeModelMarkerState(newState, during));
    }
    public void ModelSuccessToNoneState(float duration, Action ev = null)
    {
        StartCoroutine(IModelSuccessToNoneState(duration, ev));
    }
    public void ModelDetectionToFailState(float duration, Action ev = null)
    {
        StartCoroutine(IModelDetectionToFailState(duration, ev));
    }

    /// <summary>
    /// Resets the success image to opaque white and fades it out over duration before the callback.
    /// With no success image the callback never runs.
    /// </summary>
    IEnumerator IModelSuccessToNoneState(float duration, Action ev)
    {
        if (imgSuccess == null)
            yield break;

        imgSuccess.color = new Color(1, 1, 1, 1);
        imgSuccess.DOFade(0, duration);
        yield return new WaitForSeconds(duration);
        if(ev != null)
        {
            ev();
        }
    }
    /// <summary>
    /// Fades the failure image and its mask in over 0.6 s, keeps them about 1 s (the 1.6 s wait
    /// counts from the fade start), fades out over 0.6 s, then calls back; the fixed waits add up
    /// to 2.2 s.
    /// </summary>
    IEnumerator IModelDetectionToFailState(float duration, Action ev)
    {
        if (imgFailure == null || imgFaiureMask == null)
            yield break;

        imgFailure.color = new Color(1, 1, 1, 0);
        imgFaiureMask.color = new Color(1, 1, 1, 0);
        imgFailure.DOFade(1, 0.6f);
        imgFaiureMask.DOFade(1, 0.6f);
        yield return new WaitForSeconds(1.6f);
        imgFailure.DOFade(0, 0.6f);
        imgFaiureMask.DOFade(0, 0.6f);
        yield return new WaitForSeconds(0.6f);
        if (ev != null)
        {
            ev();
        }
    }
    IEnumerator IChangeModelMarkerState(modelMarkerState newState, float during)
    {
        yield return new WaitForSeconds(during);
        SetModelMarkerState(newState);
    }

    /// <summary>
    /// Hides every hint and the camera mask, then destroys the panel's GameObject immediately.
    /// </summary>
    public void Reset()
    {
        imgPanel.gameObject.SetActive(false);
        SetModelMarkerState(modelMarkerState.none);
        bCameraMask = false;
        DestroyImmediate(imgPanel.gameObject);
    }

    public void PanelFadeAnim()
    {
        if (bFirstEnterSuccess)
        {
            bFirstEnterSuccess = false;
            FadePanelMask(0, 0.2f, null);
        }
    }

    /// <summary>
    /// Clears the panel to transparent black and stops every coroutine on this component, so
    /// pending state changes, fades and their callbacks are cancelled.
    /// </summary>
    public void StopOtherCoroutines()
    {
        imgPanel.color = new Color(0, 0, 0, 0);
        StopAllCoroutines();
    }
    /// <summary>
    /// Called with the tracker state; each state branch updates its own timer and hint, and the
    /// block after them handles hiding the model when tracking has stopped.
    /// </summary>
    public void CameraStateHandler(InsightARState state)
    {
        if (state == InsightARState.InsightARState_Detecting)
        {
            // Entering Detecting starts the 12 s timer from zero and clears any failure flag left
            // over.
            if (oldAlgState != state)
            {
                modelMarkerTime = 0;
                bInFailure = false;
            }

            if (bInFailure)
                modelMarkerTime = 0;

            // At 60 fps about 720 calls bring the timer to 12 s and the else branch runs.
            if (modelMarkerTime < modelMaxMarkerTime)
            {
                modelMarkerTime += Time.deltaTime;
            }
            else
            {
                modelMarkerTime = 0;
                SetModelMarkerState(modelMarkerState.failure);
                bInFailure = true;
                // Pending transitions are cancelled before the failure animation, whose callback
                // switches back to the scan hint after 2.2 s.
                StopAllCoroutines();
                ModelDetectionToFailState(2.2f, () => {
                    ChangeModelMarkerState(modelMarkerState.failure, modelMarkerState.scan, 0);
                    bInFailure = false;
                });
            }
        }
        if (state == InsightARState.InsightARState_Tracking)
        {
            // Coroutines are stopped before the success fade starts so that fade is not cancelled;
            // the success hint fades over 0.5 s, then all hints hide while the camera mask fades
            // to 0.8 alpha over 1 s.
            if (bFirstSuccess)
            {
                bFaileToSuccess = false;
                bFirstSuccess = false;
                SetModelMarkerState(modelMarkerState.success);
                StopOtherCoroutines();
                ModelSuccessToNoneState(0.5f,()=> {
                    ChangeModelMarkerState(modelMarkerState.success, modelMarkerState.none, 0);
                });
                FadeCameraMask(0.8f, 1f, null);
            }
            else if (!bSuccess)
            {
                // Later tracking calls hide all hints once the success hint has faded.
                SetModelMarkerState(modelMarkerState.none);
            }

            // Shows the model and UI again when tracking resumes after the hide timer below
            // removed them.
            if (!bModelUIShow)
            {
                bModelUIShow = true;
                string modelAnimName = ARSceneManager.Instance.CurrentScene.GetModelUIName();
                ARSceneManager.Instance.CurrentScene.ShowModelAndUI(true);
                // For one specific model controller with a remembered last animation, PanelManager
                // is asked to show that model with that animation.
                if (modelAnimName == "PineappleCtrl" && !string.IsNullOrEmpty(InsightARManager.Instance.m_lastAnimName))
                {
                    PanelManager.Instance.FirstShowModel(modelAnimName, InsightARManager.Instance.m_lastAnimName);
                }

            }
        }
        // While lost, the lost hint shows a countdown; after 3 s the scene is reset and
        // re-entered.
        if (state == InsightARState.InsightARState_Track_Lost)
        {
            if (oldAlgState != state)
            {
                modelLostTime = 0;
            }
            if (modelLostTime < modelMaxLostTime)
            {
                modelLostTime += Time.deltaTime;
                SetModelMarkerState(modelMarkerState.lost);
                // Seconds shown in the countdown, clamped to 1..3: at 0.5 s elapsed, (int)(4 -
                // 0.5) = 3; at 1.2 s it is 2; at 2.5 s it is 1.
                int time = (int)(modelMaxLostTime+1 - modelLostTime);
                time = time > 3 ? 3 : time;
                time = time < 1 ? 1 : time;
                strLost = "将在" + time.ToString() + "秒后重新开始扫描";
            }
            else
            {
                modelLostTime = 0;
                StopAlg();
                ReStartAlg();
            }
        }

        // Shows the scan hint for up to 3 s of init failure, then restarts the scene.
        if (state == InsightARState.InsightARState_Init_Fail)
        {
            if (oldAlgState != state)
            {
                modelFailTime = 0;
            }
            if (modelFailTime < modelMaxFailTime)
            {
                modelFailTime += Time.deltaTime;
                SetModelMarkerState(modelMarkerState.scan);
            }
            else
            {
                modelFailTime = 0;
                StopAlg();
                ReStartAlg();
            }
        }

        // A track failure restarts the scene on every call, with no delay.
        if (state == InsightARState.InsightARState_Track_Fail)
        {
            StopAlg();
            ReStartAlg();
        }

        // Uses the previous call's state, so this lags one call behind; 0.2 s after tracking
        // stops, the model and UI are hidden once.
        if (oldAlgState != InsightARState.InsightARState_Tracking)
        {
            if (modelFailStateTime < modelMaxFailStateTime)
            {
                modelFailStateTime += Time.deltaTime;
            }
            else
            {
                modelFailStateTime = 0;
                if (bModelUIShow)
                {
                    ARSceneManager.Instance.CurrentScene.ShowModelAndUI(false);
                    bModelUIShow = false;
                }
                bFaileToSuccess = true;

            }
        }
        else
        {
            modelFailStateTime = 0;
        }
        // Stored last so that every check above compares against the previous call.
        oldAlgState = state;
    }

    /// <summary>
    /// StopAlg and ReStartAlg are called as a pair, reset first and then re-enter, to restart the
    /// scene.
    /// </summary>
    public void StopAlg()
    {
        ARSceneManager.Instance.ResetScene();
    }

    public void ReStartAlg()
    {
        ARSceneManager.Instance.ReEnterScene();
    }

    /// <summary>
    /// Shows the file-missing hint, counts down 3, 2, 1 in one-second steps, then exits the AR
    /// scene.
    /// </summary>
    public void StartFileMissingExit(float during)
    {
        SetModelMarkerState(modelMarkerState.fileMissing);
        StartCoroutine(IenumeratorFileMissingExit(during));
    }

    IEnumerator IenumeratorFileMissingExit(float during)
    {
        strFileMissing = "文件错误，将在3秒后返回主界面";
        yield return new WaitForSeconds(1);
        strFileMissing = "文件错误，将在2秒后返回主界面";
        yield return new WaitForSeconds(1);
        strFileMissing = "文件错误，将在1秒后返回主界面";
        yield return new WaitForSeconds(1);
        ARSceneManager.Instance.Exit();
    }
}

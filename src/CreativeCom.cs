/*
 * Shows unlock progress for one item chosen by id: UpdateMatchScore takes a match score in [0,1],
 * fades out a mystery overlay on the first non-zero score, then fills progress images. A score
 * within 0.01 of 1 marks the item finished, plays an animation on the current creature model,
 * starts the spinning-ring coroutine and flies an effect from the model to the icon. bInUnlock,
 * bInAnim and bFinished block further updates during fades, animations and after completion, and
 * Reset restores the locked look.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CreativeCom : MonoBehaviour {

	public Image imgObj;
	public Image imgObjOn;

    public Image[] imgRots;
	public Image imgMystery;
	public Image imgMysteryOn;

    public Image imgCircleOn;

    public Text txtSuccess;

    public Text txtTip;

    public GameObject effectMove;
    public GameObject effectSuccess;

    public int id;
	public bool bInUnlock;  	//fade动效中标记
    public bool bUnlock;		//fade是否结束
	/// <summary>
	/// Set on a full match; blocks further score updates and keeps the ring-spinning loop running
	/// until Reset clears it.
	/// </summary>
	public bool bFinished;
    /// <summary>
    /// True while the model animation plays; cleared by that animation's callback.
    /// </summary>
    public bool bInAnim;
    public bool bAllFinished;
    /// <summary>
    /// The move effect flies for moveTime, then the success effect shows for totalTime - moveTime,
    /// 2 s with the defaults.
    /// </summary>
    public float moveTime = 2;
    public float totalTime = 4;

	private float fMatchScore;
	/// <summary>
	/// Degrees per second; ring 4 spins at fRotSpeed + addRotSpeed, -650 with the defaults.
	/// </summary>
	public float fRotSpeed = -500;
    public float addRotSpeed = -150;
    public float fMysteryFadeTime = 0.3f;

    public float fUIFadeDist = 0.5f;

    void Start () {

	}

	void Update () {

	}

	void OnGUI()
	{
	}

	public void UpdateMatchScore(float fScore)
	{
		if (bFinished)
			return;   
        
        if (bInUnlock || bInAnim)
            return;

        // A zero score before unlocking is ignored, so the overlay fades only once some match is
        // reported.
        if (!bUnlock && fScore == 0)
            return;

        // The 0.01 tolerance counts a score such as 0.995 as a full match.
        if (Mathf.Abs(fScore - 1) < 0.01f)
		{ 
            // Ids other than 3 have their icon already visible; id 3 first hides the mystery image
            // and clears its fill. Each id gets its own animation name, and the callback shows
            // txtTip unless the match score manager reports all items done.
            if(id != 3)
            {
                imgObjOn.fillAmount = 1;
                bInAnim = true;
                PlayAnim(id == 2 ? "Slipper_anim" : "Diamond_anim", () => {
                    bInAnim = false;
                    bAllFinished = true;
                    if (!CtrlMgr.Instance.matchScoreManager.bAllFinished())
                        txtTip.gameObject.SetActive(true);
                });
            }
            else
            {
                imgMystery.gameObject.SetActive(false);
                imgMysteryOn.fillAmount = 0;
                imgObjOn.fillAmount = 1;
                imgObj.gameObject.SetActive(true);
                bInAnim = true;
                PlayAnim("women_anim", () => { 
                    bInAnim = false;
                    bAllFinished = true;
                    if (!CtrlMgr.Instance.matchScoreManager.bAllFinished())
                        txtTip.gameObject.SetActive(true);
                });

            }
            txtSuccess.gameObject.SetActive(true);
            bFinished = true;
            // The effect start point is found by projecting the model's AnimCom onto the screen
            // with the main camera, then back into the world with UICamera at nearClipPlane plus
            // the canvas plane distance (10 when no Canvas is found).
            var creatureObj = CreatureModel.Instance.GetCurrentObjCom();
            if(creatureObj != null)
            {
                var uiPos = creatureObj.GetComponentInChildren<AnimCom>();
                // Without an AnimCom there is no place to start the effect, so only the ring
                // animation runs.
                if (uiPos == null)
                {
                    // Returns here so the ring animation below is not started twice.
                    StartCoroutine(iStartRotAnim());
                    return;
                }

                var worldUIPos = uiPos.transform.position;
                var screenUIPos = Camera.main.WorldToScreenPoint(worldUIPos);
                float screenCanvasDist = 10;
                var goCanvas = GameObject.Find("Canvas");
                if (goCanvas != null)
                {
                    var canvas = goCanvas.GetComponent<Canvas>();
                    if (canvas != null)
                        screenCanvasDist = canvas.planeDistance;
                }

                var goEffectCamera = GameObject.Find("UICamera");
                if (goEffectCamera != null)
                {
                    var effectCamera = goEffectCamera.GetComponent<Camera>();
                    if (effectCamera != null)
                    {
                        var effctPos = effectCamera.ScreenToWorldPoint(new Vector3(screenUIPos.x, screenUIPos.y, effectCamera.nearClipPlane + screenCanvasDist));
                        StartCoroutine(startSuccessEffect(effctPos, imgObj.gameObject.transform.position));
                    }
                }
            }

            StartCoroutine(iStartRotAnim());

	     }
        else if(fScore >= 0 && fScore < 1)
        {
            if (id != 3)
            {
                if (!bUnlock && !bInUnlock)
                {
                    bInUnlock = true;
                    StartCoroutine(iStartUnlock(0, fMysteryFadeTime));
                }
                else
                {
                    imgObj.gameObject.SetActive(true);
                    imgObjOn.fillAmount = fScore;
                    imgCircleOn.fillAmount = fScore;
                }
            }
            else
            {
                imgMysteryOn.fillAmount = fScore;
                imgCircleOn.fillAmount = fScore;
            }
        }

    }

    /// <summary>
    /// Shows rings with index up to 4 and turns each active one by its per-frame speed.
    /// </summary>
    public void UpdateRotAnim()
    {
        for(int i=0;i<imgRots.Length;i++)
        {
            imgRots[i].gameObject.SetActive(4 >= i);
            float currentZ = imgRots[i].transform.localEulerAngles.z;
            float speed = (i == 4 ? (fRotSpeed + addRotSpeed) : fRotSpeed) * Time.deltaTime;
            imgRots[i].transform.localEulerAngles = new Vector3(0, 0, currentZ + (imgRots[i].gameObject.activeSelf ? speed : 0));           
        }
    }

    /// <summary>
    /// First phase drains the ring in 0.05 s steps over about 1 s, revealing another ring every
    /// 0.25 of progress: at 0.7 left, (int)(0.3 / 0.25) = 1 shows rings 0 and 1. Second phase turns
    /// the rings every 0.1 s until bFinished is cleared.
    /// </summary>
    IEnumerator iStartRotAnim()
    {
        imgCircleOn.fillAmount = 1;
        // Rotating 180 degrees about Y mirrors the image, so the fill drains in the opposite
        // direction.
        imgCircleOn.transform.localRotation = Quaternion.Euler(0, 180, 0);
        float timeForCircleOn = 1;
        while(timeForCircleOn >= 0)
        {
            imgCircleOn.fillAmount = timeForCircleOn;
            timeForCircleOn -= 0.05f;
            for (int i = 0; i < imgRots.Length; i++)
            {
                imgRots[i].gameObject.SetActive((int)((1 - timeForCircleOn) / 0.25f) >= i);
                if (imgRots[i].gameObject.activeSelf)
                {
                    float currentZ = imgRots[i].transform.localEulerAngles.z;
                    float speed = (i == 4 ? (fRotSpeed + addRotSpeed) : fRotSpeed) * 0.05f;
                    imgRots[i].transform.localEulerAngles = new Vector3(0, 0, currentZ + (imgRots[i].gameObject.activeSelf ? speed : 0));
                }
            }

            yield return new WaitForSeconds(0.05f);
        }
        imgCircleOn.fillAmount = 0;

        while (bFinished)
        {
            for (int i = 0; i < imgRots.Length; i++)
            {
                float currentZ = imgRots[i].transform.localEulerAngles.z;
                float speed = (i == 4 ? (fRotSpeed + addRotSpeed) : fRotSpeed) * 0.1f;
                imgRots[i].transform.localEulerAngles = new Vector3(0, 0, currentZ + (imgRots[i].gameObject.activeSelf ? speed : 0));
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
	
	/// <summary>
	/// Marks the item unlocked only after the fade ends; until then, UpdateMatchScore returns early
	/// through bInUnlock.
	/// </summary>
	IEnumerator iStartUnlock(float endValue, float fDuring)
	{
		imgMystery.DOFade (endValue, fDuring);

		yield return new WaitForSeconds (fDuring);

		bUnlock = true;
		bInUnlock = false;
	}

    public void Reset()
    {
        imgObj.gameObject.SetActive(false);
        imgObjOn.fillAmount = 0;

        imgMystery.gameObject.SetActive(true);
        imgMystery.color = Color.white;
        imgMysteryOn.fillAmount = 0;

        imgCircleOn.fillAmount = 0;
        for (int i = 0; i < imgRots.Length; i++)
        {
            imgRots[i].gameObject.SetActive(false);
            // Start angles are -90 * i for each ring and -300 for ring 4.
            imgRots[i].gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, i == 4 ? -300 : -90 * i);

        }

        bUnlock = false;
        bInUnlock = false;
        bFinished = false;
        bInAnim = false;
        bAllFinished = false;
    }

    /// <summary>
    /// Looks for AnimCom on the current creature object, then in its children; if neither has one,
    /// ev never runs.
    /// </summary>
    public void PlayAnim(string animName,System.Action ev)
    {
        var obj = CreatureModel.Instance.GetCurrentObjCom();
        if (obj == null)
        {
            return;
        }
        var animCom = obj.gameObject.GetComponent<AnimCom>();
        if(animCom == null)
        {
            animCom = obj.gameObject.GetComponentInChildren<AnimCom>();
        }
        if (animCom == null)
        {
            return;
        }
        animCom.PlayAnim(animName, 1, false, () =>
        {
            if (ev != null)
                ev();

        });
    }

    /// <summary>
    /// Moves the effect from startVect to destVect over moveTime, then swaps it for the success
    /// effect until totalTime has passed.
    /// </summary>
    IEnumerator startSuccessEffect(Vector3 startVect, Vector3 destVect)
    {
        effectMove.gameObject.transform.position = startVect;
        effectMove.gameObject.SetActive(true);
        effectMove.gameObject.transform.DOMove(destVect, moveTime);
        yield return new WaitForSeconds(moveTime);
        effectMove.gameObject.SetActive(false);
        effectSuccess.gameObject.SetActive(true);
        yield return new WaitForSeconds(totalTime - moveTime);
        effectSuccess.gameObject.SetActive(false);
    }


}

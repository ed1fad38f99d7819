/*
 * Keeps instantiated effect objects in a list and moves them with DOTween tweens. StartEffect
 * shows an effect, waits fMoveTime, tweens it to the destination over fMoveTime, waits the rest of
 * fTotalTime, then hides it and puts it back where it began. With the defaults 1 and 3 it appears
 * at 0 s, moves from 1 to 2 s and hides at 3 s.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectCom : MonoBehaviour
{
    public List<GameObject> lstEffects = new List<GameObject>();
    public float fMoveTime = 1f;
    public float fTotalTime = 3f;

    public void PlayEffect(string effectName)
    {
        GameObject tModel = Instantiate(AssetManager.Instance.LoadAsset<GameObject>(effectName));

        lstEffects.Add(tModel);
    }

    public void RemoveEffects()
    {
        lstEffects.ForEach(p => 
        {
            p.Destroy();
        });
        lstEffects.Clear();
    }

    public void StartEffectIndex(int idx, Vector3 destVect)
    {
        // An index at or past the list end is ignored.
        if (lstEffects.Count <= idx)
        {
            return;
        }

        StartEffect(lstEffects[idx], destVect);
        Debug.Log(string.Format("idx = ={0}  {1}", idx, destVect));
    }

    public void StartEffect(GameObject effect, Vector3 destVect)
    {
        // The starting position is captured so the coroutine can restore it after hiding.
        var orgVect = effect.gameObject.transform.position;
        StartCoroutine(iStartEffect(effect, orgVect, destVect));
    }

    IEnumerator iStartEffect(GameObject effect, Vector3 orgVect, Vector3 destVect)
    {
        effect.gameObject.SetActive(true);
        yield return new WaitForSeconds(fMoveTime);
        effect.gameObject.transform.DOMove(destVect, fMoveTime);
        yield return new WaitForSeconds(fTotalTime - fMoveTime);
        effect.gameObject.SetActive(false);
        effect.gameObject.transform.position = orgVect;
    }

    public void MoveEffect(GameObject effect, Vector3 destVect)
    {
        effect.gameObject.GetComponent<RectTransform>().DOMove(destVect, fMoveTime);
    }

    /// <summary>
    /// Unlike RemoveEffects, this clears the list without destroying the effect objects.
    /// </summary>
    public void Reset()
    {
        lstEffects.Clear();
    }
	
    void Start()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}

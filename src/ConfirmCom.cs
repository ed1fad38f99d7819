/*
 * Two actions go through ARSceneManager: Exit leaves the AR scene, and Replay resets the current
 * scene and then re-enters it.
 */
using UnityEngine;

public class ConfirmCom : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void Exit()
    {
        ARSceneManager.Instance.Exit();
    }

    public void Replay()
    {
        StopAlg();
        ReStartAlg();
    }

    public void StopAlg()
    {
       
        ARSceneManager.Instance.ResetScene();

    }

    public void ReStartAlg()
    {
        ARSceneManager.Instance.ReEnterScene();
        
        
    }


}

using System.Collections.Generic;
using DJ;
using LuaFramework;
using UnityEngine;

/// <summary>
/// The AR scene's controller: it holds the scene's managers and enters the scene's UI when the
/// scene starts. Managers the scene does not provide are added here.
/// </summary>
public class CtrlMgr : MonoBehaviour
{
    public static CtrlMgr Instance { get; private set; }

    public UIManager uiManager;
    public MatchScoreManager matchScoreManager;
    public CameraMaskManager cameraMaskManager;
    public TimerManager timerManager;

    void Awake()
    {
        Instance = this;
        if (uiManager == null)
        {
            uiManager = gameObject.AddComponent<UIManager>();
        }
        if (matchScoreManager == null)
        {
            matchScoreManager = gameObject.AddComponent<MatchScoreManager>();
        }
        if (cameraMaskManager == null)
        {
            cameraMaskManager = gameObject.AddComponent<CameraMaskManager>();
        }
        if (timerManager == null)
        {
            timerManager = gameObject.AddComponent<TimerManager>();
        }
    }

    void Start()
    {
        if (ARSceneManager.Instance.CurrentScene != null)
        {
            ARSceneManager.Instance.CurrentScene.EnterUI();
        }
    }
}

/// <summary>
/// Holds the scene's camera mask, and sets up its exit button when the scene starts.
/// </summary>
public class CameraMaskManager : MonoBehaviour
{
    public CameraMaskItem maskItem;

    void Start()
    {
        if (maskItem == null)
        {
            maskItem = FindObjectOfType(typeof(CameraMaskItem)) as CameraMaskItem;
        }
        if (maskItem != null)
        {
            maskItem.InitExitItem();
        }
    }
}

/// <summary>
/// The creative scene's collectibles: each tracked frame adds to the match score of the first item
/// not yet collected, which fills it; at 1 the item is collected and the next one fills.
/// </summary>
public class MatchScoreManager : MonoBehaviour
{
    /// <summary>
    /// Score gained per second of tracking.
    /// </summary>
    public float scorePerSecond = 0.25f;
    private List<CreativeCom> items = new List<CreativeCom>();
    private float score;

    public void Init()
    {
        items.Clear();
        foreach (Object o in FindObjectsOfType(typeof(CreativeCom)))
        {
            items.Add((CreativeCom)o);
        }
        items.Sort((a, b) => a.id.CompareTo(b.id));
        foreach (CreativeCom item in items)
        {
            item.Reset();
        }
        score = 0;
    }

    public void UpdateMatchScore()
    {
        CreativeCom current = items.Find(item => !item.bFinished);
        if (current == null || current.bInUnlock || current.bInAnim)
        {
            return;
        }
        score = Mathf.Min(score + scorePerSecond * Time.deltaTime, 1f);
        current.UpdateMatchScore(score);
        if (current.bFinished)
        {
            score = 0;
        }
    }

    public bool bAllFinished()
    {
        return items.Count > 0 && items.TrueForAll(item => item.bAllFinished);
    }
}

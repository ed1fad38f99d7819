/*
 * Loads a list of models from asset bundle files, instantiates them and wires each one into the
 * current AR scene, kept as a single component instance. InitModels clears the previous set, then
 * a coroutine starts one async load per entry, and each load callback places, scales and
 * configures its instance. The callback then appends the instance to the model, component and
 * scale lists, which DestroyModels empties. DestroyModels and the callbacks share m_loadVersion
 * and m_showModels, so a result that arrives after a destroy or a newer InitModels is dropped.
 * Show and Hide switch visibility by writing scales and keep the objects active.
 */
using SeldeRa;
using SeldeRa.InsightAR;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CreatureModel : BaseModel
{
    private static CreatureModel _instance;
    /// <summary>
    /// When no instance exists, it creates a GameObject with this component; Awake on that
    /// component also registers it as _instance.
    /// </summary>
    public static CreatureModel Instance { 
        get 
        {
            if(_instance == null)
            {
                _instance = new GameObject("CreatureModel").AddComponent<CreatureModel>();
            }
            return _instance;
        } 
    }

    public void InitModels(List<ModelInfo> modelInfos, Vector3 callbackPos = new Vector3(), int sceneType = 0, Action ev = null)
    {
        // DestroyModels runs even for an empty list, so InitModels with no entries clears the
        // scene and leaves m_showModels false.
        DestroyModels();
        if (modelInfos.Count == 0) return;
        // DestroyModels has just set this to false, and every load callback would be discarded
        // without resetting it here.
        m_showModels = true;
        StartCoroutine(OnStartLoadModels(modelInfos, callbackPos, sceneType, ev));
    }

    private IEnumerator OnStartLoadModels(List<ModelInfo> modelInfos, Vector3 callbackPos = new Vector3(), int sceneType = 0
        , Action ev = null)
    {
        for(int i = 0; i < modelInfos.Count; i++)
        {
            // OninitModels only starts an async load and then ends, so this loop starts all loads
            // without waiting for them; the index lets the callback recognize entry 0.
            yield return StartCoroutine(
                OninitModels(modelInfos[i], callbackPos, sceneType, i, ev));
        }

        // Polls each frame until every entry has produced a component; a skipped entry keeps the
        // count short, so the poll continues until DestroyModels stops all coroutines.
        while(m_objectcomList.Count != modelInfos.Count)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator OninitModels(ModelInfo info, Vector3 callbackPos = new Vector3(), int sceneType = 0, int index = 0
        ,Action ev = null)
    {
        string abpath = info.GetPath();
        // A missing bundle file skips the entry silently.
        if (!File.Exists(abpath))
            yield break;
        // Captures the version current at load start so the callback can compare it with the
        // version when the load finishes.
        int loadVersion = m_loadVersion;
        AssetManager.Instance.LoadAssetAsync<GameObject>(abpath, null, (objs)=> 
        {
            // The load can finish after DestroyModels or a newer InitModels. m_showModels false,
            // or a version that DestroyModels has moved on, drops the stale result.
            if (!m_showModels || loadVersion != m_loadVersion)
                return;
            Vector3 pos = info.GetPosition();
            Quaternion rot = Quaternion.Euler(info.GetRotation());
            Vector3 scale = info.GetSize();
            Debug.Log("Unity Call Mode Position == " + callbackPos);
            // For scene types 11 and 12 the position from info is ignored and callbackPos is used
            // instead.
            if (sceneType == 11 || sceneType == 12)
            {
                pos = callbackPos;
            } 
            // Only the first loaded object is instantiated.
            GameObject tModel = Instantiate(objs[0] as GameObject, pos, rot);
            tModel.name = info.GetAssetName();
            tModel.transform.localScale = scale;
            Debug.Log("Unity Call Model Original Size " + scale);
            var objCom = tModel.AddMissingComponent<ObjectCom>();
            objCom.objectModel = new ObjectModel(info.GetModelID(), info.GetName(), abpath);
            objCom.Init();
            tModel.transform.AddBoxColliderWhenRootColliderNone();
            string authoringToolData = info.GetAuthoringToolData();
            if (!string.IsNullOrEmpty(authoringToolData))
            {
                AuthorToolAPIData.ParseAPIJson(tModel, authoringToolData);
            }
            m_modelList.Add(tModel.transform);
            m_objectcomList.Add(objCom);
            // The scale is recorded here, before the auto-scale below, so Show later restores the
            // size from info and not the adjusted size.
            m_modelScaleList.Add(tModel.transform.localScale);
            string type = ARSceneManager.Instance.CurrentScene.GetSceneName();
            bool touchMoveEnabled = ARSceneManager.Instance.CurrentScene.GetTouchMoveType();
            bool touchEnlargeEnabled = ARSceneManager.Instance.CurrentScene.GetTouchEnlargeType();
            bool touchRotaeEnabled = ARSceneManager.Instance.CurrentScene.GetTouchRotateType();
            if (sceneType == 10 || sceneType == 11 || sceneType == 12)
            {
                tModel.LookAtMainCamera();
            }
            BaseScene baseScene = ARSceneManager.Instance.CurrentScene;
            // A value of 0 lets scene types 11 and 12 rescale the model by its hit-point distance
            // factor.
            int diableAutoScale = baseScene.GetDiableAutoScale();
            if(diableAutoScale == 0)
            {
                if (sceneType == 11 ||
                   sceneType == 12)
                {
                    if (InsightARPluginFunctions.IsARKit())
                    {
                        // ARKit weights the factor 0.8d + 0.2, otherwise 0.5d + 0.5; for d = 2
                        // that gives 1.8 or 1.5, and for d = 1 both give 1.
                        scale *= (Helper.GetHitPointDistScale(tModel.transform.position) * 0.8f + 0.2f);
                    }
                    else
                    {
                        scale *= (Helper.GetHitPointDistScale(tModel.transform.position) * 0.5f + 0.5f);
                    }
                    tModel.transform.localScale = scale;
                    Debug.Log("Unity Call Model Adjust Size == " + scale);
                }
            }
            // The scene name picks the setup: Eldavel gets collision and pick components and
            // starts inactive, and Preview gets touch handling, a LuaRunner and animator layer
            // changes.
            if (type.Equals(Scenes.Eldavel.ToString()))
            {
                AddEldavelComponent(tModel, info.GetModelID());
            }
            else if (type.Equals(Scenes.Preview.ToString()))
            {
                // A WirePlane child is hidden, kept in m_dipanList and handed to the pick manager
                // with the model.
                Transform dipanTransform = tModel.transform.Find("WirePlane");
                if (dipanTransform != null)
                {
                    dipanTransform.gameObject.SetActive(false);
                    m_dipanList.Add(dipanTransform.gameObject);
                }
                AddTouchComopnent(tModel, dipanTransform == null ? null : dipanTransform.gameObject, info.GetModelID(), touchMoveEnabled, touchEnlargeEnabled, touchRotaeEnabled);
                tModel.gameObject.AddMissingComponent<LuaFramework.LuaRunner>();
                Animator[] animators = tModel.GetComponentsInChildren<Animator>();
                for(int i = 0; i < animators.Length; i++)
                {
                    if(animators[i] != null)
                    {
                        // Every object carrying an Animator is moved to the "Player" layer.
                        animators[i].gameObject.layer = LayerMask.NameToLayer("Player");
                    }
                }
            }
            EnvironmentManager.Instance.SetModelCubeMap(tModel.transform);

            // Preview already added touch handling above, so here only other scenes get it when
            // touch is enabled; an Eldavel model can get both.
            if(!type.Equals(Scenes.Preview.ToString()) && ARSceneManager.Instance.CurrentScene.GetTouchEnabled())
            {
                AddTouchComopnent(tModel, null, info.GetModelID(), touchMoveEnabled, touchEnlargeEnabled, touchRotaeEnabled);
            }

            // ev fires when the load for entry 0 finishes, whether or not the other loads are
            // done.
            if(index == 0 && ev != null)
            {
                ev();
            }
        });
    }

    /// <summary>
    /// Registers the model with the pick manager, using the UID as a number when it parses as int.
    /// The touch flags are set on the manager itself, so the flags passed for the most recent model
    /// apply, and that model becomes the current pick.
    /// </summary>
    public void AddTouchComopnent(GameObject newModel, GameObject dipan, string UID, bool touchMoveEnabled,
            bool touchEnlargeEnabled, bool touchRotaeEnabled)
    {
        if (int.TryParse(UID, out int outNum))
            PickModelManager.Instance.AddPickObject(newModel, dipan, outNum);
        else PickModelManager.Instance.AddPickObject(newModel, dipan);

        PickModelManager.Instance.EnableTouchMove = touchMoveEnabled;
        PickModelManager.Instance.EnableTouchEnlarge = touchEnlargeEnabled;
        PickModelManager.Instance.EnableTouchRotate = touchRotaeEnabled;
        PickModelManager.Instance.CurrentPickObject = PickModelManager.Instance.FindPickObject(newModel);
    }

    /// <summary>
    /// Adds each of the three components only if it is missing, so repeated calls do not duplicate
    /// them.
    /// </summary>
    public void AddEldavelComponent(GameObject newModel, string UID)
    {
        if (newModel.GetComponent<ProcessCollision>() == null)
            newModel.AddComponent<ProcessCollision>();
        if (newModel.GetComponent<PickModelShow>() == null)
            newModel.AddComponent<PickModelShow>();
        if (newModel.GetComponent<ModelInfoConfig>() == null)
            newModel.AddComponent<ModelInfoConfig>();
        if (int.TryParse(UID, out int outNum))
            PickModelManager.Instance.AddPickObject(newModel, outNum);
        else
            PickModelManager.Instance.AddPickObject(newModel);

        PickModelManager.Instance.CurrentPickObject = PickModelManager.Instance.FindPickObject(newModel);
        // Eldavel models start inactive.
        newModel.gameObject.SetActive(false);
    }

    public ObjectCom GetCurrentObjCom()
    {
        // Returns the first entry in completion order, which need not be modelInfos[0].
        if (m_objectcomList == null || m_objectcomList.Count == 0) return null;

        return m_objectcomList[0];
    }

    private bool m_showModels = true;
    private int m_loadVersion;
    public override void Show()
    {
        // Bounded by both lists so an index is never read past the shorter one.
        for (int i = 0; i < m_modelList.Count && i < m_modelScaleList.Count; ++i)
        {
            m_modelList[i].gameObject.transform.localScale = m_modelScaleList[i];
        }
    }

    public override void Hide()
    {
        for (int i = 0; i < m_modelList.Count && i < m_modelScaleList.Count; ++i)
        {
            // Zero scale hides the models but keeps them active, so their components keep running.
            m_modelList[i].gameObject.transform.localScale = Vector3.zero;
        }
    }

    public Transform GetModelByName(string name)
    {
        // Names come from GetAssetName, so with duplicate names the first loaded match is
        // returned.
        return m_modelList.Find(p => p.name == name);
    }

    public void DestroyModels()
    {
        // Stops pending loads. m_showModels false and the new version below then discard callbacks
        // already in flight.
        StopAllCoroutines();
        m_loadVersion++;
        for (int i = 0; i < m_modelList.Count; i++)
        {
            // Deactivating first hides the object at once, because Destroy takes effect only at
            // the end of the frame.
            m_modelList[i].gameObject.SetActive(false);
            Destroy(m_modelList[i].gameObject);
        }
        m_modelList.Clear();
        m_objectcomList.Clear();
        m_modelScaleList.Clear();
        m_dipanList.Clear();
        m_showModels = false;
    }

    private void Awake()
    {
        // A second instance destroys its own GameObject, so the first instance stays the
        // singleton.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    
    }

    /// <summary>
    /// Together with m_objectcomList and m_modelScaleList this list is appended in the same
    /// callback, so equal indices refer to the same model.
    /// </summary>
    private List<Transform> m_modelList = new List<Transform>();
    private List<GameObject> m_dipanList = new List<GameObject>();
    private List<ObjectCom> m_objectcomList = new List<ObjectCom>();
    private List<Vector3> m_modelScaleList = new List<Vector3>();
}

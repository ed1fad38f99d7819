/*
 * Maintains one scene object per plane anchor reported by the AR plugin. Start loads a default
 * prefab if none is set, creates the map and queues, and subscribes to the plugin's anchor events.
 * The handlers only queue copies of the anchors, and Update applies the adds, updates and removals
 * on the frame loop, then shows or hides every plane to match ShowPlanes. Reset and OnDestroy
 * destroy the plane objects and clear the map, and OnDestroy also unsubscribes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SeldeRa.InsightAR
{
    public class InsightARPlaneManager : MonoBehaviour
    {
        public GameObject planePrefab;

        /// <summary>
        /// Keyed by anchor identifier; each entry pairs the latest anchor copy with its plane
        /// object. It is created in Start, so it is null before Start has run.
        /// </summary>
        private Dictionary<string, InsightARPlaneAnchorGameObject> planeAnchorMap;
        /// <summary>
        /// These three queues are filled by the anchor event handlers and drained and cleared by
        /// the next Update, so plane objects are only created, moved or destroyed there.
        /// </summary>
        private List<InsightARPlaneAnchor> listAnchorsToUpdate;
        private List<InsightARPlaneAnchor> listAnchorsToAdd;
        private List<InsightARPlaneAnchor> listAnchorsToRemove;

        private static InsightARPlaneManager _instance = null;
        public static InsightARPlaneManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    // AddComponent runs Awake at once, which already sets _instance to the new
                    // component; this assignment stores the same one.
                    _instance = new GameObject("InsightARPlaneManager").AddComponent<InsightARPlaneManager>();
                }
                return _instance;
            }
        }

        private bool m_showPlanes = false;
        public bool ShowPlanes
        {
            get
            {
                return m_showPlanes;
            }
            set
            {
                m_showPlanes = value;
            }
        }

        private void Awake()
        {
            Debug.Log("InsightARPlaneManager::Awake()");

            // If a manager already exists, the newcomer destroys its own GameObject, so only one
            // instance is kept.
            if (_instance != null)
            {
                Destroy(gameObject);
            }
            else
            {
                _instance = this;
            }

        }

        private void Start()
        {
            if (planePrefab == null)
            {
                // Falls back to the prefab at this Resources path when none was assigned in the
                // Inspector.
                planePrefab = Resources.Load("Models/debugPlanePrefab") as GameObject;
            }

            InsightARUtility.InitializePlanePrefab(planePrefab);
            planeAnchorMap = new Dictionary<string, InsightARPlaneAnchorGameObject>();

            InsightARPluginFunctions.InsightARAnchorAddedEvent += AddAnchor;
            InsightARPluginFunctions.InsightARAnchorUpdatedEvent += UpdateAnchor;
            InsightARPluginFunctions.InsightARAnchorRemovedEvent += RemoveAnchor;
            listAnchorsToUpdate = new List<InsightARPlaneAnchor>();
            listAnchorsToAdd = new List<InsightARPlaneAnchor>();
            listAnchorsToRemove = new List<InsightARPlaneAnchor>();
        }

        private void Update()
        {
            #region 对 当前Anchor 进行处理 
            // Adds run before updates and removals. An anchor added and updated in the same frame
            // gets the update, and a removal cancels an add still queued, so one added and removed
            // is never created.
            for (int i = 0; i < listAnchorsToAdd.Count; i++)
            {
                InsightARPlaneAnchor anchor = listAnchorsToAdd[i];
                var plane = InsightARUtility.CreatePlaneInScene(anchor);
                var item = new InsightARPlaneAnchorGameObject();
                item.planeAnchor = anchor;
                item.gameObject = plane;
                // Dictionary.Add throws if the identifier is already mapped, so each identifier
                // may arrive as an add only once while its plane exists.
                planeAnchorMap.Add(anchor.identifier, item);
            }
            listAnchorsToAdd.Clear();

            //到这里面来更新数据
            for (int i = 0; i < listAnchorsToUpdate.Count; i++)
            {
                InsightARPlaneAnchor anchor = listAnchorsToUpdate[i];
                // Updates for identifiers with no plane, such as ones already removed or never
                // added, are dropped.
                if (planeAnchorMap.ContainsKey(anchor.identifier))
                {
                    var anchorGo = planeAnchorMap[anchor.identifier];
                    InsightARUtility.UpdatePlaneWithAnchorTransform(anchorGo.gameObject, anchor);
                    anchorGo.planeAnchor = anchor;
                    planeAnchorMap[anchor.identifier] = anchorGo;
                }
            }
            listAnchorsToUpdate.Clear();

            for (int i = 0; i < listAnchorsToRemove.Count; i++)
            {
                InsightARPlaneAnchor anchor = listAnchorsToRemove[i];
                if (planeAnchorMap.ContainsKey(anchor.identifier))
                {
                    var anchorGo = planeAnchorMap[anchor.identifier];
                    // Destroy takes effect at the end of the frame, while the map entry goes at
                    // once.
                    Destroy(anchorGo.gameObject);
                    planeAnchorMap.Remove(anchor.identifier);
                }
            }
            listAnchorsToRemove.Clear();
            #endregion

            var currentAnchor = GetCurrentPlaneAnchors();
            if (currentAnchor == null || currentAnchor.Count == 0)
            {
                return;
            }
            for (int i = 0; i < currentAnchor.Count; i++)
            {
                if (currentAnchor[i].gameObject != null)
                {
                    // SetActive is called only when a plane's active state differs from
                    // ShowPlanes; with ShowPlanes false, an active plane is hidden and a hidden
                    // one left alone.
                    if (m_showPlanes && !currentAnchor[i].gameObject.activeSelf ||
                        (!m_showPlanes && currentAnchor[i].gameObject.activeSelf))
                    {
                        currentAnchor[i].gameObject.SetActive(m_showPlanes);
                    }
                }
            }

        }
        private void OnDestroy()
        {
            // A second manager destroyed in Awake never ran Start and owns nothing.
            if (planeAnchorMap == null) return;
            var currentAnchor = GetCurrentPlaneAnchors();
            foreach (InsightARPlaneAnchorGameObject entry in currentAnchor)
            {
                Destroy(entry.gameObject);
            }
            planeAnchorMap.Clear();

            InsightARPluginFunctions.InsightARAnchorAddedEvent -= AddAnchor;
            InsightARPluginFunctions.InsightARAnchorUpdatedEvent -= UpdateAnchor;
            InsightARPluginFunctions.InsightARAnchorRemovedEvent -= RemoveAnchor;

            // Only the registered instance clears the static, so destroying a duplicate leaves the
            // singleton in place.
            if (_instance == this) _instance = null;
        }

        public void Init()
        {

        }


        public void AddAnchor(InsightARPlaneAnchor arPlaneAnchor, System.IntPtr pHandler)
        {
            Debug.Log("Unity Call Add Anchor " + arPlaneAnchor.identifier);
            // Queues the copy made by DuplicateAnchor rather than the object the event passed in.
            var tPlaneAnchor = DuplicateAnchor(arPlaneAnchor);
            listAnchorsToAdd.Add(tPlaneAnchor);
        }

        public void RemoveAnchor(InsightARPlaneAnchor arPlaneAnchor, System.IntPtr pHandler)
        {
            Debug.Log("Unity Call Remove Anchor " + arPlaneAnchor.identifier);
            var tPlaneAnchor = DuplicateAnchor(arPlaneAnchor);
            // RemoveAll returns how many pending adds it dropped; a removal is queued only when
            // that count is 0. Pending updates for the same identifier stay queued but find no map
            // entry.
            if (listAnchorsToAdd.RemoveAll(a => a.identifier == tPlaneAnchor.identifier) == 0)
                listAnchorsToRemove.Add(tPlaneAnchor);
        }

        public void UpdateAnchor(InsightARPlaneAnchor arPlaneAnchor, System.IntPtr pHandler)
        {
            Debug.Log("Unity Call Update  Anchor " + arPlaneAnchor.identifier);
            var tPlaneAnchor = DuplicateAnchor(arPlaneAnchor);
            listAnchorsToUpdate.Add(tPlaneAnchor);
        }

        public List<InsightARPlaneAnchorGameObject> GetCurrentPlaneAnchors()
        {
            // Returns a fresh list of the map's values, so callers may destroy objects or clear
            // the map while iterating it.
            return planeAnchorMap.Values.ToList<InsightARPlaneAnchorGameObject>();
        }

        public int GetCurrentPlaneCount()
        {
            var planes = GetCurrentPlaneAnchors();
            return planes != null ? planes.Count : 0;
        }

        /// <summary>
        /// Destroys all plane objects and empties the map but keeps the queues and event
        /// subscriptions, so queued and later adds create planes again.
        /// </summary>
        public void Reset()
        {
            if (planeAnchorMap != null && planeAnchorMap.Values.Count > 0)
            {
                var currentAnchor = GetCurrentPlaneAnchors();
                foreach (InsightARPlaneAnchorGameObject entry in currentAnchor)
                {
                    Destroy(entry.gameObject);
                }
                planeAnchorMap.Clear();
            }
        }

        private InsightARPlaneAnchor DuplicateAnchor(InsightARPlaneAnchor anchor)
        {
            var planeAnchor = new InsightARPlaneAnchor();
            // string.Copy throws on a null identifier, so every queued anchor must carry one.
            planeAnchor.identifier = string.Copy(anchor.identifier);
            planeAnchor.transform = anchor.transform;
            planeAnchor.alignment = anchor.alignment;
            planeAnchor.center = anchor.center;
            planeAnchor.extent = anchor.extent;
            planeAnchor.isValid = anchor.isValid;
            return planeAnchor;
        }
    }

}

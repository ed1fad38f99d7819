/*
 * Data asset, creatable from the editor's asset menu, holding a serialized list of named actions
 * or emotions with integer IDs.
 */
using UnityEngine;

namespace LanlerelAnimations
{
    [System.Serializable]
    public class ActionsEmotions
    {
        public string name;
        public int ID;
    }

    [CreateAssetMenu(menuName = "LanlerelAnimations/ActionsEmotions")]
     
    public class Actions : ScriptableObject
    {
        [SerializeField]
        public ActionsEmotions[] actions;
    }
}

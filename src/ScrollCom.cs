using UnityEngine;

/// <summary>
/// A scroll view of several views, its children: SetViewCom shows the view of that index and hides
/// the others.
/// </summary>
public class ScrollCom : MonoBehaviour
{
    public int id;

    public void SetViewCom(int viewId)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == viewId);
        }
    }
}

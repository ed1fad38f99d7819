using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button's description: its use, size and position as fractions of the screen.
/// </summary>
[Serializable]
public class button
{
    public string use;
    public float width;
    public float height;
    public float[] pos;
}

/// <summary>
/// A button of the scene that reports its clicks with its id and description.
/// </summary>
public class ButtonItem : MonoBehaviour
{
    public string use;
    public int id;
    public button btn;
    public Action<int, button> evClickBtn;

    void Start()
    {
        Button b = GetComponent<Button>();
        if (b != null)
        {
            b.onClick.AddListener(OnClick);
        }
    }

    public void OnClick()
    {
        if (evClickBtn != null)
        {
            evClickBtn(id, btn);
        }
    }
}

/// <summary>
/// A button event told to the activity.
/// </summary>
[Serializable]
public class UnityButtonEvent
{
    public int type;
    public int id;
    public string use;
    public string url;
    public object param;
    public int index;
    public string title;
    public string desc;
    public string from;
    public object data;

    public UnityButtonEvent(int type, int id, string use, string url, object param, int index, string title, string desc, string from, object data)
    {
        this.type = type;
        this.id = id;
        this.use = use;
        this.url = url;
        this.param = param;
        this.index = index;
        this.title = title;
        this.desc = desc;
        this.from = from;
        this.data = data;
    }
}

/// <summary>
/// The event message the activity receives (unityCallButtonPressEvent).
/// </summary>
[Serializable]
public class UnityCallEvent
{
    public int type;
    public UnityButtonEvent buttonEvent;

    public UnityCallEvent(int type, UnityButtonEvent buttonEvent)
    {
        this.type = type;
        this.buttonEvent = buttonEvent;
    }

    public static string JSONTOString(UnityCallEvent ev)
    {
        return JsonUtility.ToJson(ev);
    }
}

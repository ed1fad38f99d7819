using UnityEngine;

/// <summary>
/// One window of the WndManager's stack: Show opens its window, Exit closes it.
/// </summary>
public class UIState
{
    public GameObject window;

    public UIState(GameObject window)
    {
        this.window = window;
    }

    public virtual void Show()
    {
        if (window != null)
        {
            window.SetActive(true);
        }
    }

    public virtual void Exit()
    {
        if (window != null)
        {
            window.SetActive(false);
        }
    }
}

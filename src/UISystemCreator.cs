/*
 * Builds Unity UI controls from prefabs loaded through Resources under BaseUI and parents them to
 * one shared panel, which is created on first use under the scene's Canvas. Callers go through the
 * static Instance, so every control created anywhere lands on the same panel. The create methods
 * first make sure the panel exists, then instantiate their prefab under it at anchoredPosition
 * (0,0). The position and size overloads chain onto the bare one and scale their arguments by
 * ui_screen_rate. DestroyUIPanel removes the panel together with its children, and ShowDemo clears
 * it before running one of eight Lua demo scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class UISystemCreator
{
    /// <summary>
    /// Single shared instance; the constructor is private, so all callers use this object and share
    /// its panel and scale factor.
    /// </summary>
    public static UISystemCreator Instance = new UISystemCreator();
    /// <summary>
    /// Multiplier applied to every position and size passed to the overloads; the default 1.0
    /// leaves them as given. It is read at call time, so changing it affects only controls created
    /// afterwards.
    /// </summary>
    public float ui_screen_rate = 1.0f;
    private bool _ui_test;

    private UISystemCreator()
    {
        ui_screen_rate = 1.0f;
    }

    public bool UITest
    {
        get
        {
            return _ui_test;
        }

        set
        {
            _ui_test = value;
        }
    }

    /// <summary>
    /// The panel every control is parented to; null until the first create call, and null again
    /// after DestroyUIPanel.
    /// </summary>
    GameObject _panel;
    /// <summary>
    /// Creates the panel only when none exists. Unity's overloaded == also reports a destroyed
    /// panel as null, so a panel destroyed elsewhere is replaced rather than reused.
    /// </summary>
    private void initPanel()
    {
        if (_panel == null)
        {
            // A GameObject named Canvas must exist at this point; otherwise GameObject.Find
            // returns null and reading its transform throws.
            _panel = Object.Instantiate(Resources.Load("BaseUI/Panel", typeof(GameObject)), GameObject.Find("Canvas").transform) as GameObject;
        }
    }
    /// <summary>
    /// Lets callers create the panel ahead of any control; calling it while a live panel exists
    /// does nothing.
    /// </summary>
    public void createPanel()
    {
        initPanel();
    }

    /// <summary>
    /// Every bare create method follows this pattern: ensure the panel exists, instantiate the
    /// prefab as its child, then pin the anchoredPosition to (0,0). The prefab root must carry a
    /// RectTransform or the GetComponent result is null.
    /// </summary>
    public GameObject createButton()
    {
        initPanel();
        // Resources.Load returns null when no prefab exists at this path, and Instantiate then
        // fails, so the prefab must sit inside a Resources folder.
        GameObject resource = Resources.Load("BaseUI/Button", typeof(GameObject)) as GameObject;
        GameObject obj = Object.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        // Replaces the world position passed to Instantiate with one relative to the control's
        // anchors.
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
        return obj;
    }

    /// <summary>
    /// Example: with ui_screen_rate 1.5 and pos (100, -40), the button ends at anchoredPosition
    /// (150, -60), overriding the (0,0) set by the bare overload.
    /// </summary>
    public GameObject createButton(Vector2 pos)
    {
        GameObject button = createButton();
        button.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return button;
    }
    /// <summary>
    /// Chains through the pos overload, so both position and size are scaled; with rate 2 and size
    /// (80, 30) the sizeDelta becomes (160, 60). sizeDelta equals the visible size only when the
    /// anchors do not stretch.
    /// </summary>
    public GameObject createButton(Vector2 pos, Vector2 size)
    {
        GameObject button = createButton(pos);
        button.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * ui_screen_rate, size.y * ui_screen_rate);
        return button;
    }

    /// <summary>
    /// Same flow as createButton, using the Switch prefab.
    /// </summary>
    public GameObject createSwitch()
    {
        initPanel();
        GameObject resource = Resources.Load("BaseUI/Switch", typeof(GameObject)) as GameObject;
        GameObject obj = Object.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        return obj;
    }

    public GameObject createSwitch(Vector2 pos)
    {
        GameObject switchObj = createSwitch();
        switchObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return switchObj;
    }
    public GameObject createSwitch(Vector2 pos, Vector2 size)
    {
        GameObject switchObj = createSwitch(pos);
        switchObj.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * ui_screen_rate, size.y * ui_screen_rate);
        return switchObj;
    }

    public GameObject createText()
    {
        initPanel();
        GameObject resource = Resources.Load("BaseUI/Text", typeof(GameObject)) as GameObject;
        GameObject obj = Object.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        return obj;
    }

    public GameObject createText(Vector2 pos)
    {
        GameObject text = createText();
        text.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return text;
    }
    public GameObject createText(Vector2 pos, Vector2 size)
    {
        GameObject text = createText(pos);
        // Multiplying the whole Vector2 by the rate scales both axes, giving the same result as
        // the per-component form in the other overloads.
        text.GetComponent<RectTransform>().sizeDelta = size * ui_screen_rate;
        return text;
    }

    public GameObject createScrollView()
    {
        initPanel();
        GameObject resource = Resources.Load("BaseUI/ScrollView", typeof(GameObject)) as GameObject;
        GameObject obj = Object.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        return obj;
    }

    public GameObject createScrollView(Vector2 pos)
    {
        GameObject scrollview = createScrollView();
        scrollview.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return scrollview;
    }
    public GameObject createScrollView(Vector2 pos, Vector2 size)
    {
        GameObject scrollview = createScrollView(pos);
        scrollview.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * ui_screen_rate, size.y * ui_screen_rate);
        return scrollview;
    }

    public GameObject createSlider()
    {
        initPanel();
        GameObject resource = Resources.Load("BaseUI/Slider", typeof(GameObject)) as GameObject;
        GameObject obj = GameObject.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        // anchoredPosition is a Vector2; the Vector3 here converts implicitly and its z is
        // dropped.
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0);
		return obj;
    }

    public GameObject createSlider(Vector2 pos)
    {
        GameObject slider = createSlider();
        slider.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return slider;
    }
    public GameObject createSlider(Vector2 pos, Vector2 size)
    {
        GameObject slider = createSlider(pos);
        slider.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * ui_screen_rate, size.y * ui_screen_rate);
        return slider;
    }

    /// <summary>
    /// Same flow as createSlider, but it loads the separate Slider2 prefab.
    /// </summary>
    public GameObject createSlider2()
    {
        initPanel();
        GameObject resource = Resources.Load("BaseUI/Slider2", typeof(GameObject)) as GameObject;
        GameObject obj = GameObject.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0);
		return obj;
    }

    public GameObject createSlider2(Vector2 pos)
    {
        GameObject slider = createSlider2();
        slider.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return slider;
    }
    public GameObject createSlider2(Vector2 pos, Vector2 size)
    {
        GameObject slider = createSlider2(pos);
        slider.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * ui_screen_rate, size.y * ui_screen_rate);
        return slider;
    }

    public GameObject createToggle()
    {
        initPanel();
        GameObject resource = Resources.Load("BaseUI/Toggle", typeof(GameObject)) as GameObject;
        GameObject obj = GameObject.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0);
		return obj;
    }

    public GameObject createToggle(Vector2 pos)
    {
        GameObject toggle = createToggle();
        toggle.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return toggle;
    }
    public GameObject createToggle(Vector2 pos, Vector2 size)
    {
        GameObject toggle = createToggle(pos);
        toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * ui_screen_rate, size.y * ui_screen_rate);
        return toggle;
    }

    /// <summary>
    /// SpriteImage and RawImage share the same steps and differ only in the prefab path they load.
    /// </summary>
    public GameObject createSpriteImage()
    {
        initPanel();
        GameObject resource = Resources.Load("BaseUI/SpriteImage", typeof(GameObject)) as GameObject;
        GameObject obj = Object.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		return obj;
    }

    public GameObject createSpriteImage(Vector2 pos)
    {
        GameObject image = createSpriteImage();
        image.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return image;
    }
    public GameObject createSpriteImage(Vector2 pos, Vector2 size)
    {
        GameObject image = createSpriteImage(pos);
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * ui_screen_rate, size.y * ui_screen_rate);
        return image;
    }

    public GameObject createRawImage()
    {
        initPanel();
        GameObject resource = Resources.Load("BaseUI/RawImage", typeof(GameObject)) as GameObject;
        GameObject obj = Object.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		return obj;
    }

    public GameObject createRawImage(Vector2 pos)
    {
        GameObject image = createRawImage();
        image.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return image;
    }
    public GameObject createRawImage(Vector2 pos, Vector2 size)
    {
        GameObject image = createRawImage(pos);
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * ui_screen_rate, size.y * ui_screen_rate);
        return image;
    }

    public GameObject createToggleGroup()
    {
        return null;
    }

    public GameObject createToggleGroup(Vector2 pos)
    {
        return null;
    }

    public GameObject createInputField()
    {
        initPanel();
        GameObject resource = Resources.Load("BaseUI/InputField", typeof(GameObject)) as GameObject;
        GameObject obj = Object.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        return obj;
    }

    public GameObject createInputField(Vector2 pos)
    {
        GameObject inputfield = createInputField();
        inputfield.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return inputfield;
    }
    public GameObject createInputField(Vector2 pos, Vector2 size)
    {
        GameObject inputfield = createInputField(pos);
        inputfield.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * ui_screen_rate, size.y * ui_screen_rate);
        return inputfield;
    }

    /// <summary>
    /// Same flow as the other create methods, using the RadioGroup prefab; the overloads below
    /// scale by ui_screen_rate in the same way.
    /// </summary>
    public GameObject createRadioGroup()
    {
        initPanel();
        GameObject resource = Resources.Load("BaseUI/RadioGroup", typeof(GameObject)) as GameObject;
        GameObject obj = Object.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        return obj;
    }

    public GameObject createRadioGroup(Vector2 pos)
    {
        GameObject radiogroup = createRadioGroup();
        radiogroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return radiogroup;
    }
    public GameObject createRadioGroup(Vector2 pos, Vector2 size)
    {
        GameObject radiogroup = createRadioGroup(pos);
        radiogroup.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * ui_screen_rate, size.y * ui_screen_rate);
        return radiogroup;
    }

    public GameObject createDropdown()
    {
        initPanel();
        GameObject resource = Resources.Load("BaseUI/Dropdown", typeof(GameObject)) as GameObject;
        GameObject obj = Object.Instantiate(resource, Vector3.zero, Quaternion.identity, _panel.transform);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        return obj;
    }

    public GameObject createDropdown(Vector2 pos)
    {
        GameObject dropdown = createDropdown();
        dropdown.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x * ui_screen_rate, pos.y * ui_screen_rate);
        return dropdown;
    }
    public GameObject createDropdown(Vector2 pos, Vector2 size)
    {
        GameObject dropdown = createDropdown(pos);
        dropdown.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x * ui_screen_rate, size.y * ui_screen_rate);
        return dropdown;
    }

    /// <summary>
    /// Destroys the panel and, with it, every control parented to it. Destroy takes effect at the
    /// end of the frame, but _panel is cleared at once, so the next create call builds a new panel
    /// even while the old one is still in the hierarchy.
    /// </summary>
    public void DestroyUIPanel()
    {
        // Unity's bool conversion is false for both a null and an already destroyed panel, so a
        // second call skips Destroy and only clears the field.
        if (_panel)
        {
            GameObject.Destroy(_panel);
        }
        _panel = null;
    }

    /// <summary>
    /// Numbers 1 to 8 pick a Lua demo: button, text, image, raw image, slider, toggle, scroll view,
    /// input field. Any other number only clears the panel.
    /// </summary>
    public void ShowDemo(int demo_num) 
    {
        // Runs before the script is loaded, so controls the demo creates through this class land
        // on a fresh panel instead of beside those of an earlier demo.
        DestroyUIPanel();
        if (demo_num == 1)
        {
            // Each branch fetches the LuaManager from AppFacade by name, runs the demo script with
            // DoFile, then calls its Init function through Util.CallMethod with the script's
            // module name.
            LuaFramework.LuaManager luaMgr = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaManager");
            luaMgr.DoFile("UIDemo/ButtonDemo");
            LuaFramework.Util.CallMethod("ButtonDemo", "Init");
        }
        else if (demo_num == 2) 
        {
            LuaFramework.LuaManager luaMgr = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaManager");
            luaMgr.DoFile("UIDemo/TextDemo");
            LuaFramework.Util.CallMethod("TextDemo", "Init");
        }
        else if (demo_num == 3)
        {
            LuaFramework.LuaManager luaMgr = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaManager");
            luaMgr.DoFile("UIDemo/ImageDemo");
            LuaFramework.Util.CallMethod("ImageDemo", "Init");
        }
        else if (demo_num == 4)
        {
            LuaFramework.LuaManager luaMgr = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaManager");
            luaMgr.DoFile("UIDemo/RawImageDemo");
            LuaFramework.Util.CallMethod("RawImageDemo", "Init");
        }
        else if (demo_num == 5)
        {
            LuaFramework.LuaManager luaMgr = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaManager");
            luaMgr.DoFile("UIDemo/SliderDemo");
            LuaFramework.Util.CallMethod("SliderDemo", "Init");
        }
        else if (demo_num == 6)
        {
            LuaFramework.LuaManager luaMgr = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaManager");
            luaMgr.DoFile("UIDemo/ToggleDemo");
            LuaFramework.Util.CallMethod("ToggleDemo", "Init");
        }
        else if (demo_num == 7)
        {
            LuaFramework.LuaManager luaMgr = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaManager");
            luaMgr.DoFile("UIDemo/ScrollViewDemo");
            LuaFramework.Util.CallMethod("ScrollViewDemo", "Init");
        }
        else if (demo_num == 8)
        {
            LuaFramework.LuaManager luaMgr = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaManager");
            luaMgr.DoFile("UIDemo/InputFieldDemo");
            LuaFramework.Util.CallMethod("InputFieldDemo", "Init");
        }
    }

}

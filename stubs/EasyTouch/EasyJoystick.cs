// Stand-in for the EasyTouch joystick asset (global EasyJoystick, MovingJoystick): a joystick zone
// on the screen that turns the engine's touches inside it into the seven static events, each with a
// MovingJoystick (the joystick's name and axis). The axis follows the asset's settings: dead zone,
// axes enabled and inverted, speed and clamps. The appearance settings are kept and not drawn.
// Written for this project from its callers; not the asset's code.
using UnityEngine;

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
    public delegate void JoystickMoveStartHandler(MovingJoystick move);
    public delegate void JoystickMoveHandler(MovingJoystick move);
    public delegate void JoystickMoveEndHandler(MovingJoystick move);
    public delegate void JoystickTouchStartHandler(MovingJoystick move);
    public delegate void JoystickTapHandler(MovingJoystick move);
    public delegate void JoystickDoubleTapHandler(MovingJoystick move);
    public delegate void JoystickTouchUpHandler(MovingJoystick move);

    public static event JoystickMoveStartHandler On_JoystickMoveStart;
    public static event JoystickMoveHandler On_JoystickMove;
    public static event JoystickMoveEndHandler On_JoystickMoveEnd;
    public static event JoystickTouchStartHandler On_JoystickTouchStart;
    public static event JoystickTapHandler On_JoystickTap;
    public static event JoystickDoubleTapHandler On_JoystickDoubleTap;
    public static event JoystickTouchUpHandler On_JoystickTouchUp;

    public enum DynamicArea { FullScreen, Left, Right, Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight }
    public enum Broadcast { SendMessage, SendMessageUpwards, BroadcastMessage }
    public enum AxisInfluenced { X, Y, Z, XYZ }
    public enum JoystickAnchor { None, UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum InteractionType { Direct, Include, EventNotification, DirectAndEvent }
    public enum PropertiesInfluenced { Rotate, RotateLocal, Translate, TranslateLocal, Scale }

    public bool enable = true;
    public bool isActivated = true;
    public bool showDebugRadius;
    public bool useFixedUpdate;
    public bool isUseGuiLayout = true;
    public DynamicArea area;
    public float deadZone = 20;
    public bool resetFingerExit;
    public bool useBroadcast;
    public Broadcast messageMode;
    public GameObject receiverGameObject;
    public Vector2 speed = Vector2.one;
    public bool enableXaxis = true;
    public CharacterController xAxisCharacterController;
    public float xAxisGravity;
    public AxisInfluenced xAI;
    public bool inverseXAxis;
    public bool enableXClamp;
    public float clampXMax;
    public float clampXMin;
    public bool enableXAutoStab;
    public bool enableYaxis = true;
    public CharacterController yAxisCharacterController;
    public float yAxisGravity;
    public AxisInfluenced yAI;
    public bool inverseYAxis;
    public bool enableYClamp;
    public float clampYMax;
    public float clampYMin;
    public bool enableYAutoStab;
    public bool enableSmoothing;
    public Vector2 smoothing = new Vector2(2, 2);
    public bool enableInertia;
    public Vector2 inertia = new Vector2(100, 100);
    public int guiDepth;
    public bool showZone = true;
    public bool showTouch = true;
    public bool showDeadZone = true;
    public Texture areaTexture;
    public Color areaColor = Color.white;
    public Texture touchTexture;
    public Color touchColor = Color.white;
    public Texture deadTexture;
    public bool showProperties = true;
    public bool showInteraction;
    public bool showAppearance;
    public bool showPosition = true;

    public Vector2 JoystickAxis { get; private set; }
    public Vector2 JoystickTouch { get; set; }
    public Vector2 JoystickValue { get; private set; }
    public bool DynamicJoystick { get; set; }
    public JoystickAnchor JoyAnchor { get; set; } = JoystickAnchor.LowerLeft;
    public Vector2 JoystickPositionOffset { get; set; } = new Vector2(150, 150);
    public float ZoneRadius { get; set; } = 100;
    public float TouchSize { get; set; } = 30;
    public bool RestrictArea { get; set; }
    /// <summary>
    /// Interaction, the axis transforms, character controllers, gravity, smoothing, inertia,
    /// auto-stabilisation, useBroadcast and receiverGameObject are only stored here, and nothing
    /// reads them. The asset acts on them itself, for example by moving the axis transforms with
    /// Direct interaction or by sending messages to the receiver, whereas here the joystick only
    /// fills JoystickAxis and raises the static events.
    /// </summary>
    public InteractionType Interaction { get; set; } = InteractionType.EventNotification;
    public Transform XAxisTransform { get; set; }
    public PropertiesInfluenced XTI { get; set; }
    public float ThresholdX { get; set; } = 0.01f;
    public float StabSpeedX { get; set; } = 20;
    public Transform YAxisTransform { get; set; }
    public PropertiesInfluenced YTI { get; set; }
    public float ThresholdY { get; set; } = 0.01f;
    public float StabSpeedY { get; set; } = 20;
    public Vector2 Smoothing { get => smoothing; set => smoothing = value; }
    public Vector2 Inertia { get => inertia; set => inertia = value; }

    int m_Finger = -1;
    bool m_Moving;
    float m_TouchStart, m_LastTap = -10;
    Vector2 m_Center;

    // The zone's centre on the screen: the anchor's corner or edge plus the offset (pixels).
    Vector2 AnchorCenter
    {
        get
        {
            float w = Screen.width, h = Screen.height, ox = JoystickPositionOffset.x, oy = JoystickPositionOffset.y;
            switch (JoyAnchor)
            {
                case JoystickAnchor.UpperLeft: return new Vector2(ox, h - oy);
                case JoystickAnchor.UpperCenter: return new Vector2(w / 2 + ox, h - oy);
                case JoystickAnchor.UpperRight: return new Vector2(w - ox, h - oy);
                case JoystickAnchor.MiddleLeft: return new Vector2(ox, h / 2 + oy);
                case JoystickAnchor.MiddleCenter: return new Vector2(w / 2 + ox, h / 2 + oy);
                case JoystickAnchor.MiddleRight: return new Vector2(w - ox, h / 2 + oy);
                case JoystickAnchor.LowerCenter: return new Vector2(w / 2 + ox, oy);
                case JoystickAnchor.LowerRight: return new Vector2(w - ox, oy);
                default: return new Vector2(ox, oy);
            }
        }
    }

    void Update()
    {
        if (!useFixedUpdate) UpdateJoystick();
    }

    void FixedUpdate()
    {
        if (useFixedUpdate) UpdateJoystick();
    }

    MovingJoystick Move() => new MovingJoystick { joystickName = name, joystickAxis = JoystickAxis };

    void UpdateJoystick()
    {
        if (!enable || !isActivated) return;
        foreach (Touch t in Input.touches)
        {
            if (m_Finger < 0 && t.phase == TouchPhase.Began)
            {
                // With DynamicJoystick the centre is the touch itself, so its distance is zero and
                // a touch anywhere on the screen takes the joystick: the area setting is never
                // checked here. The asset lets a dynamic joystick appear only inside its chosen
                // area, such as the left half of the screen.
                Vector2 center = DynamicJoystick ? t.position : AnchorCenter;
                if ((t.position - center).magnitude > ZoneRadius) continue;
                m_Finger = t.fingerId;
                m_Center = center;
                m_TouchStart = Time.time;
                On_JoystickTouchStart?.Invoke(Move());
            }
            if (t.fingerId != m_Finger) continue;
            Vector2 offset = t.position - m_Center;
            if (offset.magnitude > ZoneRadius) offset = offset / offset.magnitude * ZoneRadius;
            JoystickTouch = offset;
            JoystickValue = offset.magnitude < deadZone ? Vector2.zero : offset / ZoneRadius;
            JoystickAxis = Axis(JoystickValue);
            if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                Release();
                continue;
            }
            if (JoystickAxis != Vector2.zero)
            {
                if (!m_Moving) On_JoystickMoveStart?.Invoke(Move());
                m_Moving = true;
                On_JoystickMove?.Invoke(Move());
            }
            else if (m_Moving)
            {
                m_Moving = false;
                On_JoystickMoveEnd?.Invoke(Move());
            }
        }
    }

    Vector2 Axis(Vector2 value)
    {
        float x = enableXaxis ? value.x * speed.x * (inverseXAxis ? -1 : 1) : 0;
        float y = enableYaxis ? value.y * speed.y * (inverseYAxis ? -1 : 1) : 0;
        if (enableXClamp) x = Mathf.Clamp(x, clampXMin, clampXMax);
        if (enableYClamp) y = Mathf.Clamp(y, clampYMin, clampYMax);
        return new Vector2(x, y);
    }

    void Release()
    {
        bool tap = !m_Moving && Time.time - m_TouchStart < 0.3f;
        JoystickTouch = JoystickValue = JoystickAxis = Vector2.zero;
        if (m_Moving) On_JoystickMoveEnd?.Invoke(Move());
        m_Moving = false;
        m_Finger = -1;
        On_JoystickTouchUp?.Invoke(Move());
        if (!tap) return;
        if (Time.time - m_LastTap < 0.3f) On_JoystickDoubleTap?.Invoke(Move());
        else On_JoystickTap?.Invoke(Move());
        m_LastTap = Time.time;
    }
}

/*
 * Keeps one axis-aligned box as the room volume and derives from it eight corners, six face planes
 * and six outer colliders. Awake registers the first instance as the shared one, takes the box
 * from a SceneCollisionBox collider when the scene has one, and builds the room. The string and
 * Vector3[] overloads of CreateRoom turn their input into a box and end in CreateRoom(Bounds).
 * That overload runs GetAllCorners before GetAllPlanes because the planes read the corner array.
 */
using UnityEngine;

public class Room : MonoBehaviour
{
    private static Room _instance;

    private Material lineMaterial;
    /// <summary>
    /// Default when no scene collider is found: center (0,10,0) with size 20 spans x and z from -10
    /// to 10 and y from 0 to 20.
    /// </summary>
    private Bounds _bound = new Bounds(new Vector3(0f, 10f, 0f), new Vector3(20f, 20f, 20f));

    private Vector3[] _corners = new Vector3[8];
    private RoomPlane[] _planes = new RoomPlane[6];

    /// <summary>
    /// AddComponent runs Awake at once on the new active GameObject, so the room is already built
    /// when the getter returns.
    /// </summary>
    public static Room Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("Room").AddComponent<Room>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        // A later Room destroys its own GameObject, so only the first one builds a room.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;

        GameObject collisionBox = GameObject.Find("SceneCollisionBox");
        if (collisionBox != null)
        {
            _bound = collisionBox.GetComponent<BoxCollider>().bounds;
        }
        CreateRoom(_bound);
    }

    // Use this for initialization
    void Start()
    {

    }

    public void CreateRoom(Bounds bound)
    {
        _bound = bound;
        GetAllCorners();
        GetAllPlanes();
        CreateRoomOuterMesh();
    }

    /// <summary>
    /// Expects exactly 24 numbers, the x, y and z of eight vertices in turn. Commas, spaces and
    /// square brackets all act as separators, and any other count leaves the room unchanged.
    /// </summary>
    public void CreateRoom(string verts)
    {
        Vector3[] tempVerts = new Vector3[8];
        char[] seperator = { ',', ' ', '[', ']' };
        string[] temp = verts.Split(seperator, System.StringSplitOptions.RemoveEmptyEntries);

        if (temp.Length != 8 * 3)
        {
            return;
        }
        for (int i = 0; i < temp.Length; i++)
        {
            string str = temp[i];
            // Token i is component i % 3 of vertex i / 3; for example, token 7 is the y of vertex
            // 2.
            var temModXYZ = i % 3;
            var temDivXYZ = i / 3;
            if (temModXYZ == 0)
            {
                tempVerts[temDivXYZ].x = System.Convert.ToSingle(str);
            }
            else if (temModXYZ == 1)
            {
                tempVerts[temDivXYZ].y = System.Convert.ToSingle(str);
            }
            else if (temModXYZ == 2)
            {
                tempVerts[temDivXYZ].z = System.Convert.ToSingle(str);
            }
        }

        CreateRoom(tempVerts);
    }

    /// <summary>
    /// Fits the box to eight vertices. The center is the midpoint of vertices 0 and 4, and the x, y
    /// and z sizes are the distances from vertex 0 to vertices 1, 3 and 2. For example, 0 =
    /// (0,0,0), 1 = (4,0,0), 3 = (0,2,0), 2 = (0,0,6) and 4 = (4,2,6) give center (2,1,3) and size
    /// (4,2,6).
    /// </summary>
    public void CreateRoom(Vector3[] verts)
    {
        if (verts.Length != 8)
        {
            return;
        }
        _bound.center = (verts[4] + verts[0]) * 0.5f;
        float xx = (verts[0] - verts[1]).magnitude;
        float yy = (verts[0] - verts[3]).magnitude;
        float zz = (verts[0] - verts[2]).magnitude;
        _bound.size = new Vector3(xx, yy, zz);
        CreateRoom(_bound);
    }

    public  Bounds BoundBox
    {
        get { return _bound; }
        set { _bound = value; }
    }

    public bool isInRoom(Bounds box)
    {
        bool inBound = Helper.Contains(BoundBox,box);
        return inBound;
    }

    /// <summary>
    /// Checks a planned move: a sphere with the picked object's collision radius is placed at
    /// toPos, so the test uses the target position and not the current one.
    /// </summary>
    public bool IsInRoom(PickObject pick, Vector3 toPos)
    {
        MySphere _sphere = pick.GameObjectPick.GetComponent<ProcessCollision>().Sphere;
        MySphere _mysphere = new MySphere(toPos, _sphere.radius);

        return Helper.Contains(BoundBox, _mysphere);
    }

    /// <summary>
    /// Corners 0 to 3 lie on the min-z face and 4 to 7 on the max-z face. 0 is min, 1 is
    /// (min.x,max.y), 2 is (max.x,max.y) and 3 is (max.x,min.y); 4 is max, 5 is (min.x,max.y), 6 is
    /// (min.x,min.y) and 7 is (max.x,min.y). GetAllPlanes picks corners by these indices.
    /// </summary>
    public void GetAllCorners()
    {
        _corners[0] = BoundBox.min;
        
        _corners[1].x = BoundBox.min.x;
        _corners[1].y = BoundBox.max.y;
        _corners[1].z = BoundBox.min.z;
        
        _corners[2].x = BoundBox.max.x;
        _corners[2].y = BoundBox.max.y;
        _corners[2].z = BoundBox.min.z;
        
        _corners[3].x = BoundBox.max.x;
        _corners[3].y = BoundBox.min.y;
        _corners[3].z = BoundBox.min.z;
        
        _corners[4] = BoundBox.max;

        _corners[5].x = BoundBox.min.x;
        _corners[5].y = BoundBox.max.y;
        _corners[5].z = BoundBox.max.z;
        
        _corners[6].x = BoundBox.min.x;
        _corners[6].y = BoundBox.min.y;
        _corners[6].z = BoundBox.max.z;
        
        _corners[7].x = BoundBox.max.x;
        _corners[7].y = BoundBox.min.y;
        _corners[7].z = BoundBox.max.z;
    }

    /// <summary>
    /// The index order is what GetPlane returns: 0 ground, 1 ceiling, 2 left, 3 right, 4 front (max
    /// z), 5 back (min z). Each face gets a Plane through three corners, a rect over its two
    /// in-plane axes, and dis, the coordinate that is constant over the face.
    /// </summary>
    private void GetAllPlanes()
    {
        //地面
        _planes[0] = new RoomPlane();
        _planes[0].planeType = TargetPlane.Ground;
        // Unity takes the normal as the cross product of (b - a) and (c - a), so the corner order
        // sets the facing side; here the +x edge crossed with the +z edge gives (0,-1,0).
        _planes[0].plane = new Plane(_corners[0], _corners[3], _corners[6]);
        _planes[0].rect.min = new Vector2(_corners[0].x, _corners[0].z);
        _planes[0].rect.max = new Vector2(_corners[7].x, _corners[7].z);
        _planes[0].dis = _corners[0].y;

        //天花板
        _planes[1] = new RoomPlane();
        _planes[1].planeType = TargetPlane.Ceiling;
        _planes[1].plane = new Plane(_corners[1], _corners[2], _corners[4]);
        _planes[1].rect.min = new Vector2(_corners[1].x, _corners[1].z);
        _planes[1].rect.max = new Vector2(_corners[4].x, _corners[4].z);
        _planes[1].dis = _corners[1].y;

        //左墙面
        _planes[2] = new RoomPlane();
        _planes[2].planeType = TargetPlane.WallLeft;
        _planes[2].plane = new Plane(_corners[0], _corners[5], _corners[1]);
        // Side walls use (y, z) as rect axes, so rect.x holds a height here.
        _planes[2].rect.min = new Vector2(_corners[0].y, _corners[0].z);
        _planes[2].rect.max = new Vector2(_corners[5].y, _corners[5].z);
        _planes[2].dis = _corners[0].x;

        //右墙面
        _planes[3] = new RoomPlane();
        _planes[3].planeType = TargetPlane.WallRight;
        _planes[3].plane = new Plane(_corners[2], _corners[3], _corners[4]);
        _planes[3].rect.min = new Vector2(_corners[3].y, _corners[3].z);
        _planes[3].rect.max = new Vector2(_corners[4].y, _corners[4].z);
        _planes[3].dis = _corners[3].x;

        //前墙面
        _planes[4] = new RoomPlane();
        _planes[4].planeType = TargetPlane.WallFront;
        _planes[4].plane = new Plane(_corners[4], _corners[5], _corners[6]);
        _planes[4].rect.min = new Vector2(_corners[6].x, _corners[6].y);
        _planes[4].rect.max = new Vector2(_corners[4].x, _corners[4].y);
        _planes[4].dis = _corners[4].z;

        //后墙面
        _planes[5] = new RoomPlane();
        _planes[5].planeType = TargetPlane.WallBack;
        _planes[5].plane = new Plane(_corners[0], _corners[3], _corners[2]);
        _planes[5].rect.min = new Vector2(_corners[0].x, _corners[0].y);
        _planes[5].rect.max = new Vector2(_corners[2].x, _corners[2].y);
        _planes[5].dis = _corners[0].z;
    }

    public RoomPlane GetPlane(int i)
    {
        return _planes[i];
    }

    /// <summary>
    /// For each child named Left, Right, Up, Down, Front or Back, adds a BoxCollider if it is
    /// missing and sizes it to the room. It sets the collider's local center to the room center
    /// moved one full room size along that child's axis. With the default room, Left's center is
    /// (-20,10,0), a box spanning x from -30 to -10. Front lies toward -z and Back toward +z.
    /// </summary>
    void CreateRoomOuterMesh()
    {
        int count = transform.childCount;
        for (int i = 0; i < count; i++)
        {
            if (transform.GetChild(i).gameObject.name.Equals("Left"))
            {
                if (transform.GetChild(i).gameObject.GetComponent<BoxCollider>() == null)
                {
                    transform.GetChild(i).gameObject.AddComponent<BoxCollider>().center = _bound.center - new Vector3(_bound.size.x, 0, 0);
                }
                else
                {
                    transform.GetChild(i).gameObject.GetComponent<BoxCollider>().center = _bound.center - new Vector3(_bound.size.x, 0, 0);
                }
            }
            else if (transform.GetChild(i).gameObject.name.Equals("Right"))
            {
                if (transform.GetChild(i).gameObject.GetComponent<BoxCollider>() == null)
                {
                    transform.GetChild(i).gameObject.AddComponent<BoxCollider>().center = _bound.center + new Vector3(_bound.size.x, 0, 0);
                }
                else
                {
                    transform.GetChild(i).gameObject.GetComponent<BoxCollider>().center = _bound.center + new Vector3(_bound.size.x, 0, 0);
                }
            }
            else if (transform.GetChild(i).gameObject.name.Equals("Up"))
            {
                if (transform.GetChild(i).gameObject.GetComponent<BoxCollider>() == null)
                {
                    transform.GetChild(i).gameObject.AddComponent<BoxCollider>().center = _bound.center + new Vector3(0, _bound.size.y, 0);
                }
                else
                {
                    transform.GetChild(i).gameObject.GetComponent<BoxCollider>().center = _bound.center + new Vector3(0, _bound.size.y, 0);
                }
            }
            else if (transform.GetChild(i).gameObject.name.Equals("Down"))
            {
                if (transform.GetChild(i).gameObject.GetComponent<BoxCollider>() == null)
                {
                    transform.GetChild(i).gameObject.AddComponent<BoxCollider>().center = _bound.center - new Vector3(0, _bound.size.y, 0);
                }
                else
                {
                    transform.GetChild(i).gameObject.GetComponent<BoxCollider>().center = _bound.center - new Vector3(0, _bound.size.y, 0);
                }
            }
            else if (transform.GetChild(i).gameObject.name.Equals("Front"))
            {
                if (transform.GetChild(i).gameObject.GetComponent<BoxCollider>() == null)
                {
                    transform.GetChild(i).gameObject.AddComponent<BoxCollider>().center = _bound.center - new Vector3(0, 0, _bound.size.z);
                }
                else
                {
                    transform.GetChild(i).gameObject.GetComponent<BoxCollider>().center = _bound.center - new Vector3(0, 0, _bound.size.z);
                }
            }
            else if (transform.GetChild(i).gameObject.name.Equals("Back"))
            {
                if (transform.GetChild(i).gameObject.GetComponent<BoxCollider>() == null)
                {
                    transform.GetChild(i).gameObject.AddComponent<BoxCollider>().center = _bound.center + new Vector3(0, 0, _bound.size.z);
                }
                else
                {
                    transform.GetChild(i).gameObject.GetComponent<BoxCollider>().center = _bound.center + new Vector3(0, 0, _bound.size.z);
                }
            }
            transform.GetChild(i).gameObject.GetComponent<BoxCollider>().size = _bound.size;
        }
    }

    private void CreateLineMaterial()
    {
        // Unity's bool conversion treats a destroyed material as missing, so a new one is made
        // only when none exists or the old one was destroyed.
        if (!lineMaterial)
        {
            lineMaterial = new Material(Shader.Find("Beltalor/line"));
        }
    }
}

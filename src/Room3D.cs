/*
 * Describes a room by free polygons instead of a box: Room3D keeps a list of wall polygons and one
 * ground polygon, each with a Plane through its first three vertices. CreateGroundPlane also
 * projects the ground vertices onto x-z and builds their bounding rect. GetRanPosition samples
 * inside that rect, and GetGroundPlaneHeightPos lifts the sampled point back onto the ground plane
 * with a downward ray.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomPlaneWall
{
    public RoomPlaneType planeType = RoomPlaneType.Wall;

    public Plane plane = new Plane();
    public Vector3[] verts;
    public float dis;
}

public class RoomPlaneGround
{
    public RoomPlaneType planeType;

    public Plane plane = new Plane();
    public Vector3[] verts;
    public float dis;

    public List<Vector2> vertList = new List<Vector2>();
    public Rect rect = new Rect();

    public Vector3 GetCenter()
    {
        // Returns the plain average of the vertices, not the area centroid, and zero for fewer
        // than three.
        if (verts == null || verts.Length < 3)
        {
            return Vector3.zero;
        }

        Vector3 center = Vector3.zero;
        foreach (var v in verts)
        {
            center += v;
        }
        center /= verts.Length;
        return center;
    }

    public void GenerateRect()
    {
        // Starts from ±10000 sentinels; an empty vertList leaves rect at (10000, 10000) with width
        // and height -20000. For points (1,2), (4,-1) and (3,5) the rect is x 1, y -1, width 3,
        // height 6.
        float minx = 10000, miny = 10000, maxx = -10000, maxy = -10000;
        foreach (Vector2 v in vertList)
        {
            if (v.x < minx)
            {
                minx = v.x;
            }
            if (v.y < miny)
            {
                miny = v.y;
            }
            if (v.x > maxx)
            {
                maxx = v.x;
            }
            if (v.y > maxy)
            {
                maxy = v.y;
            }
        }
        rect = new Rect(minx, miny, maxx - minx, maxy - miny);
    }

    public bool IsInRoomPlane(GameObject obj)
    {
        ProcessCollision ps = obj.GetComponent<ProcessCollision>();
        Vector3 pos = ps.Sphere.center;
        float radius = ps.Sphere.radius;

        bool isIn = false;
        // Only x and z of the sphere center are used, so height does not affect the test.
        isIn = MathHelper.is_In_Convex(new Vector2(pos.x, pos.z), radius, vertList);

        return isIn;
    }

    public Vector3 GetGroundPlaneHeightPos(Vector2 pos)
    {
        if (planeType != RoomPlaneType.Ground)
        {
            return Vector3.zero;
        }
        Vector3 retPos = Vector3.zero;

        // Casts down from y = 100 at world (pos.x, pos.y as z). A ground above that height, or a
        // plane the ray misses, leaves the result at zero.
        Ray ray = new Ray(new Vector3(pos.x, 100, pos.y), new Vector3(0, -1, 0));
        float ret = -1;
        if (plane.Raycast(ray, out ret))
        {
            retPos = ray.GetPoint(ret);
        }
        return retPos;
    }

    public Vector3 GetRanPosition(Bounds bound)
    {
        Vector3 retPos = Vector3.zero;

        // Shrinks the rect by the object's half-extents on each side so its footprint stays
        // inside; with xMin 0, xMax 10 and extents.x 1, x falls between 1 and 9. rect.y holds
        // world z, so the next line uses extents.z.
        float x = UnityEngine.Random.Range(rect.xMin + bound.extents.x, rect.xMax - bound.extents.x);
        float y = UnityEngine.Random.Range(rect.yMin + bound.extents.z, rect.yMax - bound.extents.z);
        retPos = GetGroundPlaneHeightPos(new Vector2(x, y));
        
        return retPos;
    }
}

public class Room3D : MonoBehaviour
{
    private static Room3D _instance;

    public static Room3D Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("Room3D").AddComponent<Room3D>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
    }

    public List<RoomPlaneWall> m_planeList = new List<RoomPlaneWall>();
    public RoomPlaneGround m_GroundPlane = new RoomPlaneGround();

    public void CreateWallPlane(Vector3[] verts)
    {
        if (verts.Length < 3)
        {
            return;
        }
        RoomPlaneWall wall = new RoomPlaneWall();
        wall.planeType = RoomPlaneType.Wall;
        // Stores the caller's array itself, so later edits to that array change the wall's
        // vertices.
        wall.verts = verts;
        wall.plane = new Plane(verts[0], verts[1], verts[2]);
        
        m_planeList.Add(wall);
    }

    public void CreateGroundPlane(Vector3[] verts)
    {
        if (verts.Length < 3)
        {
            return;
        }
        m_GroundPlane.planeType = RoomPlaneType.Ground;
        m_GroundPlane.verts = verts;
        // vertList is appended to and never cleared, so a second call adds its points to the first
        // call's and widens the rect.
        foreach (Vector3 v in verts)
        {
            m_GroundPlane.vertList.Add(new Vector2(v.x, v.z));
        }
        m_GroundPlane.GenerateRect();

        m_GroundPlane.plane = new Plane(verts[0], verts[1], verts[2]);
    }
    
    public Vector3 GetGroundPlaneRanPosition(Bounds bound)
    {
        Vector3 retPos = Vector3.zero;
        if (m_GroundPlane != null)
        {
            retPos = m_GroundPlane.GetRanPosition(bound);
        }
        return retPos;
    }
    public Vector3 GetGroundCenter()
    {
        Vector3 retPos = Vector3.zero;
        if (m_GroundPlane != null)
        {
            retPos = m_GroundPlane.GetCenter();
        }
        return retPos;
    }
}

/*
 * Static helpers for a Unity room-placement scene. They convert between screen, viewport and world
 * positions through the main camera, and cast rays against the room's planes and a physics layer
 * to choose a surface or a pickable object. They also place a new model against the floor or a
 * wall, fitting it inside the room box. Most methods read Camera.main on every call, and some also
 * read Room.Instance, PickModelManager.Instance, Marker.Instance or a GameObject named "Canvas",
 * so those must exist first. GetCameraViewPos builds on PickRoomPlane, which reads the plane data
 * from Room. The rest are bounds and sphere tests, a rotation matrix, an angle clamp, and JSON and
 * texture file access.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine.EventSystems;
using LuaFramework;
using UnityEngine.UI;
public static class Helper
{
    /// <summary>
    /// The result is in pixels, and z is the depth in world units in front of the main camera, so a
    /// point behind the camera gets a negative z.
    /// </summary>
    public static Vector3 GetScreenPos(Vector3 worldPos)
    {
        return Camera.main.WorldToScreenPoint(worldPos);
    }

    /// <summary>
    /// Casts a ray from the main camera through the screen point and intersects it with the
    /// horizontal plane y = 0. worldPos is only a fallback, returned unchanged whenever there is no
    /// usable hit.
    /// </summary>
    public static Vector3 GetHitTerrainWorldPos(Vector3 worldPos, Vector2 screenPos, float nearPlane)
    {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(screenPos.x,screenPos.y,nearPlane));
        // A ray with almost no vertical component never reaches the plane in a useful distance,
        // and dividing by it would give a huge or infinite t, so the fallback is returned instead.
        if (Mathf.Abs(ray.direction.y) < 0.001f)
        {
            return worldPos;
        }

        // Solves origin.y + t * direction.y = 0. For example, an origin at y = 1.5 with
        // direction.y = -0.5 gives t = 3, so the hit lies 3 units along the ray at y = 0.
        float t = -ray.origin.y / ray.direction.y;
        // A negative t means the plane lies behind the ray origin, which happens when looking away
        // from it, for example upward from above the plane.
        if (t < 0)
        {
            return worldPos;
        }
        else
        {
            Vector3 point = ray.origin + t * ray.direction;
            return point;
        }
    }

    /// <summary>
    /// Same as the overload above, but the target plane is y = height instead of y = 0.
    /// </summary>
    public static Vector3 GetHitTerrainWorldPos(Vector3 worldPos, Vector2 screenPos, float height, float nearPlane)
    {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(screenPos.x,screenPos.y,nearPlane));
        if (Mathf.Abs(ray.direction.y) < 0.001f)
        {
            return worldPos;
        }

        // For example, height 1 with an origin at y = 3 and direction.y = -0.5 gives t = (1 - 3) /
        // -0.5 = 4.
        float t = (height - ray.origin.y) / ray.direction.y;
        if (t < 0)
        {
            return worldPos;
        }
        else
        {
            Vector3 point = ray.origin + t * ray.direction;
            return point;
        }
    }

    /// <summary>
    /// Same plane intersection as above, but the point is in viewport coordinates, where (0,0) is
    /// the bottom-left and (1,1) the top-right, so (0.5, 0.5) casts through the view centre.
    /// </summary>
    public static Vector3 GetHitTerrainWorldPosFromViewPort(Vector3 worldPos, Vector2 viewPort, float height, float nearPlane = 0.1f)
    {
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(viewPort.x, viewPort.y, nearPlane));
        if (Mathf.Abs(ray.direction.y) < 0.001f)
        {
            return worldPos;
        }

        float t = (height - ray.origin.y) / ray.direction.y;
        if (t < 0)
        {
            return worldPos;
        }
        else
        {
            Vector3 point = ray.origin + t * ray.direction;
            return point;
        }
    }

    /// <summary>
    /// Returns the point k units along the camera's forward axis from the camera, where k comes
    /// from GetHitPointScale. This is about where the view centre drops camPosY units below the
    /// camera, limited to the 80-degree cap.
    /// </summary>
    public static Vector3 GetLastHitPoint(float camPosY = 1)
    {
        float k = GetHitPointScale(camPosY);
        Camera camera = Camera.main;
        Vector3 forward = camera.transform.forward;
        Vector3 normalForward = forward;
        Vector3 point = camera.transform.position + normalForward * k;
        return point;
    }
    /// <summary>
    /// A point a fixed forwardLength in front of the camera, with no plane involved. With the
    /// default of 1 this is one unit ahead along transform.forward, which is unit length.
    /// </summary>
    public static Vector3 GetNearestPoint(float forwardLength = 1.0f)
    {
        Camera camera = Camera.main;
        Vector3 forward = camera.transform.forward;
        Vector3 normalForward = forward;
        Vector3 point = camera.transform.position + normalForward * forwardLength;
        return point;
    }

    /// <summary>
    /// Uses the capped distance 1 / cos(maxDegree) straight away, without looking at the camera's
    /// pitch. With the default of 80 degrees this is about 5.76 units ahead.
    /// </summary>
    public static Vector3 GetFastestHitPoint(float camPosY = 1f, float maxDegree = 80.0f)
    {
        float k = GetMaxHitPointScale(camPosY, maxDegree);
        Camera camera = Camera.main;
        Vector3 forward = camera.transform.forward;
        Vector3 normalForward = forward;
        Vector3 point = camera.transform.position + normalForward * k;
        return point;
    }

    //地面位置
    public static float GetHitPointScale(float groundY = 1)
    {
        // Computes how far to travel along the unit forward vector to drop groundY vertically. The
        // projection is |forward.y * groundY|, so the scale works out to 1 / |forward.y|. For
        // example, forward.y = -0.5 and groundY = 1 give project 0.5 and scale 2.
        Camera camera = Camera.main;
        Vector3 cameraPos = camera.transform.position;
        Vector3 forward = camera.transform.forward;
        Vector3 normalForward = forward;
        Vector3 target = new Vector3(0, -groundY, 0);
        float project = Vector3.Dot(normalForward, target);
        project = Mathf.Abs(project);
        // A level camera, or groundY of 0, makes the projection nearly zero, and the division
        // would explode, so the 80-degree cap of about 5.76 is returned.
        if (Mathf.Abs(project) < 0.001f)
        {
            return GetMaxHitPointScale(1, 80);
        }

        float scale = groundY / project;
        // Limits the distance to the 80-degree value, so a camera looking nearly level cannot push
        // the point more than about 5.76 units away.
        scale = Mathf.Min(Mathf.Abs(scale), GetMaxHitPointScale(groundY, 80));
        return scale;
    }

    //保持距离
    public static float GetHitPointDistScale(Vector3 modelPosition)
    {
        // Returns the straight-line distance from the main camera to the model, kept within 0.1 to
        // 10 world units. For example, a model 25 units away gives 10.
        Camera camera = Camera.main;
        Vector3 cameraPos = camera.transform.position;
        float distance = Vector3.Distance(modelPosition, cameraPos);
        distance = Mathf.Clamp(distance, 0.1f, 10f);
        return distance;
    }

    //最大角度
    public static float GetMaxHitPointScale(float camPosY = 1, float maxDegree = 80.0f)
    {
        // Returns 1 / cos(maxDegree), the length of a unit-height slant at that angle from
        // vertical. For example, 60 degrees gives 2 and 80 degrees gives about 5.76.
        float radian = Mathf.Deg2Rad * maxDegree;
        float scale = Mathf.Cos(radian);
        scale = 1 / scale;
        // Near 90 degrees the cosine approaches zero, or goes slightly negative from float
        // rounding, so the absolute value is taken and the result is capped at 100.
        scale = Mathf.Min(Mathf.Abs(scale), 100.0f);
        return scale;
    }

    /// <summary>
    /// ScreenToWorldPoint treats z as a distance from the camera, so the point lands dist units
    /// beyond the near clip plane. With a near plane of 0.3 and the default dist of 10, that is
    /// 10.3 units out.
    /// </summary>
    public static Vector3 GetWorldPos(Vector2 screenPos, float dist = 10f)
    {
        Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Camera.main.nearClipPlane + dist));
        return position;
    }

    public static Vector3 GetWorldPos(Vector3 screenPos)
    {
        // screenPos.z must be the distance in front of the camera; a z of 0 returns a point at the
        // camera position.
        return Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, screenPos.z));
    }

    /// <summary>
    /// Both ends are inclusive, so a point lying exactly on the rect's edge counts as inside.
    /// </summary>
    public static bool IsPointInRect(Vector2 Point, Rect rect)
    {
        if ((Point.x >= rect.min.x && Point.x <= rect.max.x) && (Point.y >= rect.min.y && Point.y <= rect.max.y))
            return true;
        return false;
    }

    /// <summary>
    /// Tries each wall in enum order from WallLeft to WallBack, and returns the first wall whose
    /// infinite plane the screen ray hits at a point inside that wall's rect. With no match, a
    /// default RoomPlane is returned.
    /// </summary>
    public static RoomPlane PickWallRoomPlane(Vector2 screenPos, out Vector3 worldPos)
    {
        RoomPlane plane = new RoomPlane();
        worldPos = Vector3.zero;
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        // The loop runs over integer values, so WallLeft through WallBack must be consecutive
        // values in TargetPlane.
        for (int i = (int)TargetPlane.WallLeft; i <= (int)TargetPlane.WallBack; i++)
        {
            float t = 0;
            RoomPlane p = Room.Instance.GetPlane(i);
            if (p.plane.Raycast(ray, out t))
            {
                worldPos = ray.GetPoint(t);
                Vector2 point = Vector2.zero;

                // Reduces the 3D hit to the two coordinates lying in the wall. Left and right
                // walls use (y, z), front and back walls use (x, y), and the order must match how
                // each wall's rect was built.
                switch (p.planeType)
                {
                    case TargetPlane.WallLeft:
                        {
                            point = new Vector2(worldPos.y, worldPos.z);
                            break;
                        }
                    case TargetPlane.WallRight:
                        {
                            point = new Vector2(worldPos.y, worldPos.z);
                            break;
                        }
                    case TargetPlane.WallFront:
                        {
                            point = new Vector2(worldPos.x, worldPos.y);
                            break;
                        }
                    case TargetPlane.WallBack:
                        {
                            point = new Vector2(worldPos.x, worldPos.y);
                            break;
                        }
                    default:
                        {

                            break;
                        }
                }

                // The first wall that passes the test wins. If a wall's plane is hit but its rect
                // rejects the point, worldPos still keeps that hit, so when nothing matches it
                // holds the last raycast point, or zero if there was no hit.
                if (IsPointInRect(point, p.rect))
                {
                    plane = p;
                    break;
                }
            }
        }
        return plane;
    }

    /// <summary>
    /// Like PickWallRoomPlane, but the ray goes from the camera through the view centre along its
    /// forward axis instead of through a screen point, and the floor and ceiling are tested as
    /// well.
    /// </summary>
    public static RoomPlane PickRoomPlane(out Vector3 worldPos, bool bAdjust = false)
    {
        RoomPlane plane = new RoomPlane();
        worldPos = Vector3.zero;

        Ray ray;
        if (bAdjust == false)
        {
            ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
        }
        else
        {
            // bAdjust removes the vertical part of the view direction so the ray runs level and
            // can reach a wall. For example, forward (0, -0.6, 0.8) becomes (0, 0, 1).
            Vector3 camDir = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;
            ray = new Ray(Camera.main.transform.position, camDir);
        }

        // Starting at Ground means the floor and ceiling are tried before the walls, and the first
        // plane whose rect contains the hit wins. This relies on Ground through WallBack being
        // consecutive enum values.
        for (int i = (int)TargetPlane.Ground; i <= (int)TargetPlane.WallBack; i++)
        {
            float t = 0;
            RoomPlane p = Room.Instance.GetPlane(i);
            if (p.plane.Raycast(ray, out t))
            {
                worldPos = ray.GetPoint(t);
                Vector2 point = Vector2.zero;

                switch (p.planeType)
                {
                    case TargetPlane.WallLeft:
                        {
                            point = new Vector2(worldPos.y, worldPos.z);
                            break;
                        }
                    case TargetPlane.WallRight:
                        {
                            point = new Vector2(worldPos.y, worldPos.z);
                            break;
                        }
                    case TargetPlane.WallFront:
                        {
                            point = new Vector2(worldPos.x, worldPos.y);
                            break;
                        }
                    case TargetPlane.WallBack:
                        {
                            point = new Vector2(worldPos.x, worldPos.y);
                            break;
                        }
                    case TargetPlane.Ground:
                        {
                            // The floor and ceiling are tested in their horizontal (x, z)
                            // coordinates.
                            point = new Vector2(worldPos.x, worldPos.z);
                            break;
                        }
                    case TargetPlane.Ceiling:
                        {
                            point = new Vector2(worldPos.x, worldPos.z);
                            break;
                        }
                    default:
                        {

                            break;
                        }
                }

                if (IsPointInRect(point, p.rect))
                {
                    plane = p;
                    break;
                }
            }
        }
        return plane;
    }

    /// <summary>
    /// Returns true and the hit point only when the screen ray meets the given plane in front of
    /// the ray origin; otherwise it returns false and worldPos is zero.
    /// </summary>
    public static bool GetWorldPos(Vector2 screenPos, Plane plane, out Vector3 worldPos)
    {
        worldPos = Vector3.zero;
        bool hit = false;

        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        float t;
        if (plane.Raycast(ray, out t))
        {
            hit = true;
            worldPos = ray.GetPoint(t);
        }

        return hit;
    }

    /// <summary>
    /// Returns the PickObject registered for the first collider on layer 11 under the screen point.
    /// It returns null when a touch is over UI, when there is no main camera, or when nothing is
    /// hit.
    /// </summary>
    public static PickObject Pick(Vector2 screenPos)
    {
        PickObject pickObj = null;
        // Only the first touch is checked against UI, so mouse input is never filtered here.
        if (Input.touchCount > 0 && EventSystem.current != null)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) == true)
            {
                return pickObj;
            }
        }

        if (Camera.main == null)
        {
            return pickObj;
        }

        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        // 1 << 11 equals 2048, a mask that selects only layer 11 for the physics raycast.
        int layerMask = 1 << 11;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerMask))
        {
            pickObj = PickModelManager.Instance.FindPickObject(hit.transform.gameObject);
        }
        return pickObj;
    }

    /// <summary>
    /// Follows the same steps as Pick: the UI touch check, then the layer-11 raycast and the lookup
    /// in PickModelManager.
    /// </summary>
    public static PickObject PickModel(Vector2 screenPos)
    {
        PickObject pickObj = null;
        if (Input.touchCount > 0 && EventSystem.current != null)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) == true)
            {
                return pickObj;
            }
        }

        if (Camera.main == null)
        {
            return pickObj;
        }

        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        int layerMask = 1 << 11;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerMask))
        {
            pickObj = PickModelManager.Instance.FindPickObject(hit.transform.gameObject);
        }
        return pickObj;
    }

    /// <summary>
    /// Like Pick, but it raycasts on layer 0 (mask 1), and it passes the object returned by
    /// FindRootByChild for the hit collider to the lookup instead of the collider's own GameObject.
    /// </summary>
    public static PickObject PickObject(Vector2 screenPos)
    {
        PickObject pickObj = null;
        if (Input.touchCount > 0 && EventSystem.current != null)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) == true)
            {
                return pickObj;
            }
        }

        if (Camera.main == null)
        {
            return pickObj;
        }

        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        int layerMask = 1 << 0;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerMask))
        {
            GameObject topObj = hit.transform.gameObject.FindRootByChild();
            pickObj = PickModelManager.Instance.FindPickObject(topObj);
        }
        return pickObj;
    }

    /// <summary>
    /// Returns the index, from 0 to 6, of the PickSizeShow corner that lies furthest along the
    /// camera's right axis. It returns 0 when the object has no PickSizeShow.
    /// </summary>
    public static int GetCameraNearestCorner(GameObject go)
    {
        PickSizeShow pickSizeShow = go.GetComponent<PickSizeShow>();
        int nearestInd = 0;
        if (pickSizeShow != null)
        {
            float maxDistance = 0;
            // The reference point is 10000 units along the camera's left, measured from the world
            // origin. Each distance therefore equals dot(corner, right) + 10000, which stays
            // positive for any nearby corner and so ranks the corners left to right. With the
            // strict greater-than, the lower index wins a tie.
            Vector3 farRightPoint = -Camera.main.transform.right * 10000;
            for (int i = 0; i < 7; ++i)
            {
                Vector3 newPoint = pickSizeShow.GetNewCorners(i);
                Vector3 dir = newPoint - farRightPoint;
                float distance = Vector3.Dot(dir, Camera.main.transform.right);
                //标记出距离最近的点
                if (distance > maxDistance)
                {
                    maxDistance = distance;
                    nearestInd = i;
                }
            }
        }

        return nearestInd;
    }

    /// <summary>
    /// Finds the rightmost and the second-rightmost PickSizeShow corners as seen by the camera, and
    /// converts their midpoint to screen space scaled to canvas reference units. It returns zero
    /// when the object has no PickSizeShow.
    /// </summary>
    public static Vector3 GetPickObjectScreenPosition(GameObject go)
    {
        Vector3 pickObjScreenPosition = Vector3.zero;
        PickSizeShow pickSizeShow = go.GetComponent<PickSizeShow>();
        if (pickSizeShow != null)
        {
            int nearestInd = 0;
            {
                float maxDistance = 0;
                Vector3 farRightPoint = -Camera.main.transform.right * 10000;
                for (int i = 0; i < 7; ++i)
                {
                    Vector3 newPoint = pickSizeShow.GetNewCorners(i);
                    Vector3 dir = newPoint - farRightPoint;
                    float distance = Vector3.Dot(dir, Camera.main.transform.right);
                    //标记出距离最近的点
                    if (distance > maxDistance)
                    {
                        maxDistance = distance;
                        nearestInd = i;
                    }
                }
            }


            //标记出距离最远的2个点
            int farthestInd = 0;
            {
                float maxDistance = 0;
                Vector3 farRightPoint = -Camera.main.transform.right * 10000;
                for (int i = 0; i < 7; ++i)
                {
                    // Leaving out the index found first makes this pass pick the next-largest
                    // projection, so the two chosen corners are always different.
                    if (i == nearestInd)
                    {

                    }
                    else
                    {
                        Vector3 newPoint = pickSizeShow.GetNewCorners(i);
                        Vector3 dir = newPoint - farRightPoint;
                        float distance = Vector3.Dot(dir, Camera.main.transform.right);
                        //标记出距离最近的点
                        if (distance > maxDistance)
                        {
                            maxDistance = distance;
                            farthestInd = i;
                        }
                    }
                }
            }

            // The midpoint of the two corners gives the anchor, which is then projected to screen
            // pixels.
            Vector3 centerPos = (pickSizeShow.GetNewCorners(nearestInd) + (pickSizeShow.GetNewCorners(farthestInd)));
            centerPos *= 0.5f;
            pickObjScreenPosition = Camera.main.WorldToScreenPoint(centerPos);

            int screenWidth = Screen.width;
            int screenHeight = Screen.height;
            GameObject canvas = GameObject.Find("Canvas");
            CanvasScaler cs = canvas.GetComponent<CanvasScaler>();
            float x = cs.referenceResolution.x;
            // Multiplying by the CanvasScaler's reference width and dividing by the screen width
            // turns pixels into reference units. For example, a reference width of 1080 on a
            // 2160-pixel screen halves (1000, 400, z) to (500, 200, z / 2). All three components
            // are scaled, including the depth.
            pickObjScreenPosition *= x;
            pickObjScreenPosition /= screenWidth;
        }
        return pickObjScreenPosition;
    }

    /// <summary>
    /// Projects a world point to pixels and rescales it by the reference width over the screen
    /// width, the same conversion GetPickObjectScreenPosition uses.
    /// </summary>
    public static Vector3 GetScreenPosFromWorldPos(Vector3 worldPos)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);

        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        GameObject canvas = GameObject.Find("Canvas");
        CanvasScaler cs = canvas.GetComponent<CanvasScaler>();
        float x = cs.referenceResolution.x;
        screenPos *= x;
        screenPos /= screenWidth;
        return screenPos;
    }

    //贴图按钮示例
    public static Vector3 GetPickObjectChangeTextureUIButtonScreenPosition(GameObject go)
    {
        // Places an anchor below the object's PickSizeShow box. It uses the midpoint of corners 0
        // and 4, lowered by the BoxCollider's local size.y plus a further 0.2 units. The result is
        // in raw screen pixels, with no canvas rescaling.
        Vector3 pickObjScreenPosition = Vector3.zero;
        PickSizeShow pickSizeShow = go.GetComponent<PickSizeShow>();
        BoxCollider bc = go.GetComponent<BoxCollider>();
        if (pickSizeShow != null)
        {
            Vector3 upperFrontLeftCorners = pickSizeShow.GetNewCorners(0);
            Vector3 lowerBackRightCorners = pickSizeShow.GetNewCorners(4);
            Vector3 centerPos = (upperFrontLeftCorners + lowerBackRightCorners);
            centerPos *= 0.5f;
            // The BoxCollider is read here, so the object needs a BoxCollider whenever it has a
            // PickSizeShow.
            centerPos.y -= bc.size.y;
            centerPos.y -= 0.2f;
            // If the anchor is at or below 60 pixels from the bottom and PlaceModelManager reports
            // the collider bounds as anything other than Visible, y is raised to 60. This keeps
            // the anchor at least that high on screen.
            pickObjScreenPosition = Camera.main.WorldToScreenPoint(centerPos);

            //如果代表模型在屏幕内
            if (pickObjScreenPosition.y <= 60)
            {
                Bounds boundPickObj = go.GetComponent<BoxCollider>().bounds;
                CameraVisibility temp = PlaceModelManager.Instance.IsInCamera(boundPickObj);
                if (temp != CameraVisibility.Visible)
                {
                    pickObjScreenPosition.y = 60;
                }
            }
        }
        return pickObjScreenPosition;
    }

    //绕任意轴旋转
    public static void RotateArbitraryAxis(out Matrix4x4 pOut, Vector3 axis, float theta)
    {
        // Builds a rotation by theta radians about the axis, using the standard axis-angle terms
        // cos, sin and (1 - cos). The axis is normalized on the local copy, so any nonzero length
        // works.
        pOut = new Matrix4x4();

        axis.Normalize();
        float a = axis.x;
        float b = axis.y;
        float c = axis.z;

        // The entries are laid out for row vectors: [0,1] carries +c·sin. Matrix4x4.MultiplyPoint
        // multiplies column vectors, so it turns a point by -theta about the axis. For example,
        // axis z with theta of 90 degrees sends (1,0,0) to (0,-1,0).
        pOut[0, 0] = Mathf.Cos(theta) + a * a * (1 - Mathf.Cos(theta));
        pOut[0, 1] = a * b * (1 - Mathf.Cos(theta)) + c * Mathf.Sin(theta);
        pOut[0, 2] = a * c * (1 - Mathf.Cos(theta)) - b * Mathf.Sin(theta);
        pOut[0, 3] = 0;

        pOut[1, 0] = a * b * (1 - Mathf.Cos(theta)) - c * Mathf.Sin(theta);
        pOut[1, 1] = Mathf.Cos(theta) + b * b * (1 - Mathf.Cos(theta));
        pOut[1, 2] = c * b * (1 - Mathf.Cos(theta)) + a * Mathf.Sin(theta);
        pOut[1, 3] = 0;

        pOut[2, 0] = a * c * (1 - Mathf.Cos(theta)) + b * Mathf.Sin(theta);
        pOut[2, 1] = b * c * (1 - Mathf.Cos(theta)) - a * Mathf.Sin(theta);
        pOut[2, 2] = Mathf.Cos(theta) + c * c * (1 - Mathf.Cos(theta));
        pOut[2, 3] = 0;

        pOut[3, 0] = 0;
        pOut[3, 1] = 0;
        pOut[3, 2] = 0;
        pOut[3, 3] = 1;
    }

    /// <summary>
    /// Wraps the angle by at most one step of 360, then into the range -180 to 180, and finally
    /// clamps it to [min, max]. Inputs within ±540 always land in [-180, 180] before the clamp.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
            angle += 360f;
        if (angle > 360f)
            angle -= 360f;
        // For example, 350 becomes -10 and 730 becomes 370 and then 10. With min -30 and max 30,
        // both stay as they are.
        if (angle > 180)
        {
            angle -= 360;
        }
        else if (angle < -180)
        {
            angle += 360;
        }
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// All six comparisons are inclusive, so a box counts as containing an identical box or one
    /// sharing faces with it.
    /// </summary>
    public static bool Contains(Bounds outBox, Bounds inBox)
    {
        //如果内部的包围盒小于等于父的包围盒

        if (outBox.min.x <= inBox.min.x && outBox.min.y <= inBox.min.y && outBox.min.z <= inBox.min.z
            && inBox.max.x <= outBox.max.x && inBox.max.y <= outBox.max.y && inBox.max.z <= outBox.max.z)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares squared distances to avoid a square root. Spheres that just touch count as
    /// intersecting. For example, radii 1 and 2 with centres 3 apart give 9 &lt;= 9, which is true.
    /// </summary>
    public static bool Intersects(MySphere c1, MySphere c2)
    {
        float radiisum = c1.radius + c2.radius;
        float sqrdist = (c1.center - c2.center).sqrMagnitude;
        return sqrdist <= radiisum * radiisum;
    }

    /// <summary>
    /// Adds up the squared gap from the sphere centre to the box on each axis where the centre lies
    /// outside the box's range. That total is the squared distance to the nearest point of the box,
    /// and a centre inside the box gives 0.
    /// </summary>
    public static bool Intersects(MySphere sphere, Bounds box)
    {
        Vector3 center = sphere.center;
        float radius = sphere.radius;
        Vector3 min = box.min;
        Vector3 max = box.max;
        float sqrDist = 0.0f;
        // Vector3 indexing maps 0, 1 and 2 to x, y and z. For example, centre (3,0,0), box min
        // (-1,-1,-1), max (1,1,1) and radius 2 give a gap of 2 on x, so 4 <= 4 and the test is
        // true.
        for (int i = 0; i < 3; ++i)
        {
            if (center[i] < min[i])
            {
                float s = center[i] - min[i];
                sqrDist += s * s;
            }
            else if (center[i] > max[i])
            {
                float s = center[i] - max[i];
                sqrDist += s * s;
            }
        }
        return sqrDist <= radius * radius;
    }

    /// <summary>
    /// True only when the sphere lies wholly inside the box. The centre must be within the box on
    /// every axis, and its gaps to the nearest min face and the nearest max face must each be at
    /// least the radius. A sphere touching a face still counts.
    /// </summary>
    public static bool Contains(Bounds box, MySphere sphere)
    {
        //bounds其实boundbox长度宽度的2倍，
        Vector3 center = sphere.center;
        float radius = sphere.radius;
        Vector3 min = box.min;
        Vector3 max = box.max;
        float farNum = 100000f;
        float nearNum = 100000f;
        // farNum keeps the smallest squared gap to any max face and nearNum the smallest to any
        // min face. A centre outside the box on any axis returns false at once.
        for (int i = 0; i < 3; ++i)
        {
            if (center[i] < min[i])
            {
                return false;
            }
            else if (center[i] > max[i])
            {
                return false;
            }
            else
            {
                float distanceToBoxMax = max[i] - center[i];
                float sqrDistanceToBoxMax = distanceToBoxMax * distanceToBoxMax;
                if (farNum > sqrDistanceToBoxMax)
                    farNum = sqrDistanceToBoxMax;

                float distanceToBoxMin = center[i] - min[i];
                float sqrDistanceToBoxMin = distanceToBoxMin * distanceToBoxMin;
                if (nearNum > sqrDistanceToBoxMin)
                    nearNum = sqrDistanceToBoxMin;
            }
        }

        //如果半径比x,y,z轴最近的长度还近
        //也就是说，只有x,y,z中存在一个轴（或者2个或者3个）中，某一点与球心的平面距离大于半径，那么球与包围盒就无交集
        //貌似只能判断方体，球类的多面还不行，即使是物体，形成的Bounds还是一个长方体
        if (nearNum >= (radius * radius) && farNum >= (radius * radius))
        {
            // For example, box min (0,0,0), max (4,4,4) with centre (1,2,2) gives nearNum 1. A
            // radius of 1 passes, while 1.5 fails because 1 < 2.25.
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes text to filename plus ".json" inside Application.streamingAssetsPath, replacing any
    /// existing file of that name.
    /// </summary>
    public static void WriteJson(string text, string filename)
    {
        string path = Application.streamingAssetsPath + "/";
        string filePath = path + filename + ".json";
        // Any existing file is deleted first, and WriteAllText then creates it again with the new
        // contents.
        if (File.Exists(filePath))
        { //文件是否存在
            File.Delete(filePath);
        }

        File.WriteAllText(filePath, text);
    }

    /// <summary>
    /// Reads filename plus ".json" from Util.AppContentsPath, not from the streaming-assets folder
    /// that WriteJson uses. No separator is inserted, so that path must already end in one.
    /// </summary>
    public static string ReadJson(string filename)
    {
        string path = Util.AppContentsPath;
        string filePath = path + filename + ".json";
        if (!File.Exists(filePath))
        { //文件是否存在
            // A missing file is logged and returns an empty string instead of throwing, so callers
            // have to handle "".
            Debug.LogError(filename + "  do not exist!");
            return string.Empty;
        }

        string json = File.ReadAllText(filePath);
        return json;
    }

    /// <summary>
    /// Returns the first GameObject whose name matches modelStr exactly, or null when none does.
    /// Entries that are not GameObjects are skipped.
    /// </summary>
    public static GameObject GetModelPkgAsset(UnityEngine.Object[] objs, string modelStr)
    {
        GameObject matchAsset = null;
        for (int j = 0; j < objs.Length; ++j)
        {
            UnityEngine.Object tmpObj = objs[j];
            GameObject go = tmpObj as GameObject;
            if (go != null)
            {
                if (go.name == modelStr)
                {
                    matchAsset = go;
                    break;
                }
            }

        }

        return matchAsset;
    }

    /// <summary>
    /// Places newModel where the camera's view centre meets the room and returns the plane it ended
    /// on with the final position. Ground requests fit the model on the floor. WallLeft requests
    /// put it against a wall and turn it to match. Any other request leaves it at the raw hit.
    /// </summary>
    public static KeyValuePair<TargetPlane, Vector3> GetCameraViewPos(GameObject newModel, TargetPlane plane = TargetPlane.Ground)
    {
        // ProcessCollision and ModelInfoConfig are read without null checks, so the model must
        // carry both.
        ProcessCollision processCollision = newModel.GetComponent<ProcessCollision>();
        ModelInfoConfig modelInfo = newModel.GetComponent<ModelInfoConfig>();

        Vector3 worldPos = Vector3.zero;
        TargetPlane reallyType = TargetPlane.Ground;

        // The first pick follows the unflattened view ray, so it can land on the floor, the
        // ceiling or a wall.
        RoomPlane rp = PickRoomPlane(out worldPos);
        reallyType = rp.planeType;
        Vector3 finalPos = worldPos;
        Vector3 roomCenter = Room.Instance.BoundBox.center;
        Vector3 maxCorner = Room.Instance.BoundBox.extents;
        // For the floor, y comes from the marker, and x and z are pushed in so the model's
        // collision extents stay inside the room box. For example, room centre x 0, room extent 2,
        // model extent 0.5 and hit x 1.8 give 2.3 > 2, so x becomes 1.5.
        if (plane == TargetPlane.Ground)
        {
            finalPos.y = Marker.Instance.MarkerCenterPos.y;
            if (finalPos.x - processCollision.Bound.extents.x < roomCenter.x - maxCorner.x)
            {
                finalPos.x = roomCenter.x - maxCorner.x +processCollision.Bound.extents.x;
            }

            if (finalPos.z - processCollision.Bound.extents.z < roomCenter.z - maxCorner.z)
            {
                finalPos.z = roomCenter.z - maxCorner.z +processCollision.Bound.extents.z;
            }

            if (finalPos.x + processCollision.Bound.extents.x > roomCenter.x + maxCorner.x)
            {
                finalPos.x = roomCenter.x + maxCorner.x - processCollision.Bound.extents.x;
            }

            if (finalPos.z + processCollision.Bound.extents.z > roomCenter.z + maxCorner.z)
            {
                finalPos.z = roomCenter.z + maxCorner.z - processCollision.Bound.extents.z;
            }

            reallyType = TargetPlane.Ground;
        }
        else if (plane == TargetPlane.WallLeft)
        {
            // A wall request snaps the wall's fixed axis to that plane's dis, then clamps the two
            // in-wall axes so the model's extents fit the room. curPlane is recorded only in this
            // branch.
            if (reallyType == TargetPlane.WallLeft)
            {
                finalPos.x = Room.Instance.GetPlane((int)TargetPlane.WallLeft).dis;
                modelInfo.curPlane = reallyType;
                if (finalPos.y - processCollision.Bound.extents.y < roomCenter.y - maxCorner.y)
                {
                    finalPos.y = roomCenter.y - maxCorner.y +processCollision.Bound.extents.y;
                }

                if (finalPos.z - processCollision.Bound.extents.z < roomCenter.z - maxCorner.z)
                {
                    finalPos.z = roomCenter.z - maxCorner.z +processCollision.Bound.extents.z;
                }

                if (finalPos.y + processCollision.Bound.extents.y > roomCenter.y + maxCorner.y)
                {
                    finalPos.y = roomCenter.y + maxCorner.y - processCollision.Bound.extents.y;
                }

                if (finalPos.z + processCollision.Bound.extents.z > roomCenter.z + maxCorner.z)
                {
                    finalPos.z = roomCenter.z + maxCorner.z - processCollision.Bound.extents.z;
                }
            }
            else if (reallyType == TargetPlane.WallRight)
            {
                finalPos.x = Room.Instance.GetPlane((int)TargetPlane.WallRight).dis;
                modelInfo.curPlane = reallyType;
                // Each wall gets a fixed yaw: right 180, front 90, back -90, left none. Rotate is
                // relative, so calling this again on an already turned model adds to the earlier
                // yaw.
                newModel.transform.Rotate(0, 180, 0);
                if (finalPos.y - processCollision.Bound.extents.y < roomCenter.y - maxCorner.y)
                {
                    finalPos.y = roomCenter.y - maxCorner.y +processCollision.Bound.extents.y;
                }

                if (finalPos.z - processCollision.Bound.extents.z < roomCenter.z - maxCorner.z)
                {
                    finalPos.z = roomCenter.z - maxCorner.z +processCollision.Bound.extents.z;
                }

                if (finalPos.y + processCollision.Bound.extents.y > roomCenter.y + maxCorner.y)
                {
                    finalPos.y = roomCenter.y + maxCorner.y - processCollision.Bound.extents.y;
                }

                if (finalPos.z + processCollision.Bound.extents.z > roomCenter.z + maxCorner.z)
                {
                    finalPos.z = roomCenter.z + maxCorner.z - processCollision.Bound.extents.z;
                }
            }
            else if (reallyType == TargetPlane.WallFront)
            {
                finalPos.z = Room.Instance.GetPlane((int)TargetPlane.WallFront).dis;
                modelInfo.curPlane = reallyType;
                newModel.transform.Rotate(0, 90, 0);
                if (finalPos.x - processCollision.Bound.extents.x < roomCenter.x - maxCorner.x)
                {
                    finalPos.x = roomCenter.x - maxCorner.x +processCollision.Bound.extents.x;
                }

                if (finalPos.y - processCollision.Bound.extents.y < roomCenter.y - maxCorner.y)
                {
                    finalPos.y = roomCenter.y - maxCorner.y +processCollision.Bound.extents.y;
                }

                if (finalPos.x + processCollision.Bound.extents.x > roomCenter.x + maxCorner.x)
                {
                    finalPos.x = roomCenter.x + maxCorner.x - processCollision.Bound.extents.x;
                }

                if (finalPos.y + processCollision.Bound.extents.y > roomCenter.y + maxCorner.y)
                {
                    finalPos.y = roomCenter.y + maxCorner.y - processCollision.Bound.extents.y;
                }
            }
            else if (reallyType == TargetPlane.WallBack)
            {
                finalPos.z = Room.Instance.GetPlane((int)TargetPlane.WallBack).dis;
                modelInfo.curPlane = reallyType;
                newModel.transform.Rotate(0, -90, 0);
                if (finalPos.x - processCollision.Bound.extents.x < roomCenter.x - maxCorner.x)
                {
                    finalPos.x = roomCenter.x - maxCorner.x +processCollision.Bound.extents.x;
                }

                if (finalPos.y - processCollision.Bound.extents.y < roomCenter.y - maxCorner.y)
                {
                    finalPos.y = roomCenter.y - maxCorner.y +processCollision.Bound.extents.y;
                }

                if (finalPos.x + processCollision.Bound.extents.x > roomCenter.x + maxCorner.x)
                {
                    finalPos.x = roomCenter.x + maxCorner.x - processCollision.Bound.extents.x;
                }

                if (finalPos.y + processCollision.Bound.extents.y > roomCenter.y + maxCorner.y)
                {
                    finalPos.y = roomCenter.y + maxCorner.y - processCollision.Bound.extents.y;
                }
            }
            else
            {
                // When the view ray hit the floor, the ceiling or nothing, a second, level ray is
                // cast to find a wall. The position is taken from that second hit.
                rp = PickRoomPlane(out worldPos, true);
                finalPos = worldPos;
                // This test still reads reallyType from the first pick, before it is overwritten
                // below, so the height comes from the first hit: 0 for the floor and the ceiling's
                // dis for the ceiling.
                if (reallyType == TargetPlane.Ground)
                {
                    finalPos.y = 0;
                }
                else if (reallyType == TargetPlane.Ceiling)
                {
                    finalPos.y = Room.Instance.GetPlane((int)TargetPlane.Ceiling).dis;
                }

                // From here on, the wall found by the level ray decides the snap axis, the yaw and
                // the clamps.
                reallyType = rp.planeType;
                if (reallyType == TargetPlane.WallLeft)
                {
                    finalPos.x = Room.Instance.GetPlane((int)reallyType).dis;

                    if (finalPos.y - processCollision.Bound.extents.y < roomCenter.y - maxCorner.y)
                    {
                        finalPos.y = roomCenter.y - maxCorner.y +processCollision.Bound.extents.y;
                    }

                    if (finalPos.z - processCollision.Bound.extents.z < roomCenter.z - maxCorner.z)
                    {
                        finalPos.z = roomCenter.z - maxCorner.z +processCollision.Bound.extents.z;
                    }

                    if (finalPos.y + processCollision.Bound.extents.y > roomCenter.y + maxCorner.y)
                    {
                        finalPos.y = roomCenter.y + maxCorner.y - processCollision.Bound.extents.y;
                    }

                    if (finalPos.z + processCollision.Bound.extents.z > roomCenter.z + maxCorner.z)
                    {
                        finalPos.z = roomCenter.z + maxCorner.z - processCollision.Bound.extents.z;
                    }
                }
                else if (reallyType == TargetPlane.WallRight)
                {
                    finalPos.x = Room.Instance.GetPlane((int)reallyType).dis;
                    newModel.transform.Rotate(0, 180, 0);
                    if (finalPos.y - processCollision.Bound.extents.y < roomCenter.y - maxCorner.y)
                    {
                        finalPos.y = roomCenter.y - maxCorner.y +processCollision.Bound.extents.y;
                    }

                    if (finalPos.z - processCollision.Bound.extents.z < roomCenter.z - maxCorner.z)
                    {
                        finalPos.z = roomCenter.z - maxCorner.z +processCollision.Bound.extents.z;
                    }

                    if (finalPos.y + processCollision.Bound.extents.y > roomCenter.y + maxCorner.y)
                    {
                        finalPos.y = roomCenter.y + maxCorner.y - processCollision.Bound.extents.y;
                    }

                    if (finalPos.z + processCollision.Bound.extents.z > roomCenter.z + maxCorner.z)
                    {
                        finalPos.z = roomCenter.z + maxCorner.z - processCollision.Bound.extents.z;
                    }
                }
                else if (reallyType == TargetPlane.WallBack)
                {
                    finalPos.z = Room.Instance.GetPlane((int)reallyType).dis;
                    newModel.transform.Rotate(0, -90, 0);
                    if (finalPos.x - processCollision.Bound.extents.x < roomCenter.x - maxCorner.x)
                    {
                        finalPos.x = roomCenter.x - maxCorner.x +processCollision.Bound.extents.x;
                    }

                    if (finalPos.y - processCollision.Bound.extents.y < roomCenter.y - maxCorner.y)
                    {
                        finalPos.y = roomCenter.y - maxCorner.y +processCollision.Bound.extents.y;
                    }

                    if (finalPos.x + processCollision.Bound.extents.x > roomCenter.x + maxCorner.x)
                    {
                        finalPos.x = roomCenter.x + maxCorner.x - processCollision.Bound.extents.x;
                    }

                    if (finalPos.y + processCollision.Bound.extents.y > roomCenter.y + maxCorner.y)
                    {
                        finalPos.y = roomCenter.y + maxCorner.y - processCollision.Bound.extents.y;
                    }
                }
                else if (reallyType == TargetPlane.WallFront)
                {
                    finalPos.z = Room.Instance.GetPlane((int)reallyType).dis;
                    newModel.transform.Rotate(0, 90, 0);
                    if (finalPos.x - processCollision.Bound.extents.x < roomCenter.x - maxCorner.x)
                    {
                        finalPos.x = roomCenter.x - maxCorner.x +processCollision.Bound.extents.x;
                    }

                    if (finalPos.y - processCollision.Bound.extents.y < roomCenter.y - maxCorner.y)
                    {
                        finalPos.y = roomCenter.y - maxCorner.y +processCollision.Bound.extents.y;
                    }

                    if (finalPos.x + processCollision.Bound.extents.x > roomCenter.x + maxCorner.x)
                    {
                        finalPos.x = roomCenter.x + maxCorner.x - processCollision.Bound.extents.x;
                    }

                    if (finalPos.y + processCollision.Bound.extents.y > roomCenter.y + maxCorner.y)
                    {
                        finalPos.y = roomCenter.y + maxCorner.y - processCollision.Bound.extents.y;
                    }
                }
                else
                {
                    // If the level ray found no wall in any rect, this is logged and the model
                    // keeps the level-ray position without snapping or clamping.
                    Debug.LogError("GetCameraViewPos error!");
                }

                modelInfo.curPlane = reallyType;
            }
        }

        // Moving the model comes first so that UpdateSphereAndBound refreshes the collision sphere
        // and bounds at the new position. The clamps above used the extents from before the move.
        newModel.transform.position = finalPos;
        newModel.GetComponent<ProcessCollision>().UpdateSphereAndBound();
        return new KeyValuePair<TargetPlane, Vector3>(reallyType, finalPos);
    }

    /// <summary>
    /// Always puts the model at the Room3D ground centre and reports Ground, whatever plane is
    /// passed in.
    /// </summary>
    public static KeyValuePair<TargetPlane, Vector3> Get3DCameraViewPos(GameObject newModel, TargetPlane plane = TargetPlane.Ground)
    {
        Vector3 getGroundCentre = Room3D.Instance.GetGroundCenter();

        newModel.transform.position = getGroundCentre;
        newModel.GetComponent<ProcessCollision>().UpdateSphereAndBound();
        return new KeyValuePair<TargetPlane, Vector3>(TargetPlane.Ground, getGroundCentre);
    }

    /// <summary>
    /// Reads the whole file into memory and decodes it into a new texture. FileMode.Open throws if
    /// the path does not exist.
    /// </summary>
    public static Texture2D GetTexture(string iconPath) {
        using (FileStream fs = new FileStream(iconPath, FileMode.Open))
        {
            // The 1x1 size is only a placeholder: LoadImage resizes the texture to the image's
            // dimensions.
            Texture2D texture2D = new Texture2D(1, 1);

            var bytes = new byte[fs.Length];
            fs.Read(bytes, 0, bytes.Length);
            texture2D.LoadImage(bytes);
            return texture2D;
        }
    }

}

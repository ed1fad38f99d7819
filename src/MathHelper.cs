/*
 * Static geometry helpers: classifying a box or a point against a plane, clamping angles, 2D cross
 * and dot products, point-to-segment distance, testing whether a circle lies inside a convex
 * polygon, and merging Bounds. The polygon test is built on Cross and the private distance
 * helpers; the other methods stand alone.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MathHelper {

    public static PlaneSideType GetSide(Plane plane, Vector3 center, Vector3 halfSize) {

        float distanceToPlane = plane.GetDistanceToPoint(center);
        // Projected half-extent of the box on the plane normal; normal (0,1,0) with halfSize
        // (2,3,4) gives 3, so a center within 3 of the plane straddles it.
        float max = absDotProduct(plane.normal, halfSize);

        if (distanceToPlane < -max) {
            return PlaneSideType.Negative;
        } else if (distanceToPlane > max) {
            return PlaneSideType.Positive;
        }

        return PlaneSideType.Both;
    }

    public static PlaneSideType GetSide(Plane plane, Vector3 point) {

        float distanceToPlane = plane.GetDistanceToPoint(point);

        if (distanceToPlane < 0) {
            return PlaneSideType.Negative;
        } else if (distanceToPlane > 0) {
            return PlaneSideType.Positive;
        }

        // Only a point at distance exactly 0 reaches here.
        return PlaneSideType.No;
    }

    public static float absDotProduct(Vector3 vec1, Vector3 vec2) {
        return Mathf.Abs(vec1.x * vec2.x) + Mathf.Abs(vec1.y * vec2.y) + Mathf.Abs(vec1.z * vec2.z);
    }

    public static float ClampAngle(float angle, float minAngle, float maxAngle) {
        // Shifts by at most one turn, so -400 becomes -40 but -800 only becomes -440 before
        // clamping.
        if (angle < -360) {
            angle += 360;
        }
        if (angle > 360) {
            angle -= 360;
        }
        return Mathf.Clamp(angle, minAngle, maxAngle);
    }

    /**
         *计算叉积 (a - c) x (b - c)
         * 结果的正负表示方向，为 0 表示 a,b,c 共线
         */
    public static float Cross(Vector2 a, Vector2 b, Vector2 c) {
        return (a.x - c.x) * (b.y - c.y) - (b.x - c.x) * (a.y - c.y);
    }

    private static float dis(Vector2 a, Vector2 b) {
        return Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    /*计算 (a - c) * (b - c) */
    private static float mult_point(Vector2 a, Vector2 b, Vector2 c) {
        return (a.x - c.x) * (b.x - c.x) + (a.y - c.y) * (b.y - c.y);
    }

    /**
     *计算点到线段的距离 
     */
    private static float GetDist(Vector2 a, Vector2 b, Vector2 c) {
        if (dis(a, b) < Mathf.Epsilon) {
            return dis(b, c);
        }
        // A negative dot product at a means c projects before a, so the nearest point is endpoint
        // a; the next check does the same beyond b.
        if (mult_point(b, c, a) < -Mathf.Epsilon) {
            return dis(a, c);
        }
        if (mult_point(a, c, b) < -Mathf.Epsilon) {
            return dis(b, c);
        }
        // Otherwise the perpendicular distance: the cross product's magnitude, twice the
        // triangle's area, divided by the base length.
        return Mathf.Abs(Cross(b, c, a) / dis(a, b));
    }

    /**
     *判断点是否在存在半径的凸多边形内 
     * center 坐标 
     * r 半径 
     * p 凸多边形顶点  数组 
     */
    public static bool is_In_Convex(Vector2 center, float r, List<Vector2> p) {
        int len = p.Count;
        if (len < 3) {
            return false;
        }
        //判断点是否在凸多边形的内部 
        float direction = Cross(p[0], p[1], p[2]);
        for (int i = 0; i < len - 1; i++) {
            if (direction * Cross(center, p[i], p[i + 1]) < -Mathf.Epsilon) {
                return false;
            }
        }
        if (direction * Cross(center, p[len - 1], p[0]) < -Mathf.Epsilon) {
            return false;
        }
        //判断多边形到点的距离是否满足 
        if (r > 0) {
            for (int i = 0; i < len - 1; i++) {
                if (GetDist(p[i], p[i + 1], center) - r < -Mathf.Epsilon) {
                    return false;
                }
            }
            if (GetDist(p[len - 1], p[0], center) - r < -Mathf.Epsilon) {
                return false;
            }
        }
        return true;
    }

    /**
     *方法描述：计算两个Bounds合并后的大小，并返回
     *参数：b1,b2：待合并的两个b
     *返回值：bounds：合并后计算出的新的bounds
     */
    public static Bounds MergeBounds(Bounds b1, Bounds b2) {
        // A zero-size Bounds counts as empty, so the other one is returned unchanged.
        if (b1.size == Vector3.zero) {
            return b2;
        }
        if (b2.size == Vector3.zero) {
            return b1;
        }

        Bounds bounds = new Bounds();
        bounds = b1;
        Vector3 _max = bounds.max;
        Vector3 _min = bounds.min;
        if (b2.max.x > b1.max.x) {
            _max.x = b2.max.x;
        }
        if (b2.max.y > b1.max.y) {
            _max.y = b2.max.y;
        }
        if (b2.max.z > b1.max.z) {
            _max.z = b2.max.z;
        }
        if (b2.min.x < b1.min.x) {
            _min.x = b2.min.x;
        }
        if (b2.min.y < b1.min.y) {
            _min.y = b2.min.y;
        }
        if (b2.min.z < b1.min.z) {
            _min.z = b2.min.z;
        }
        bounds.max = _max;
        bounds.min = _min;
        return bounds;
    }
}

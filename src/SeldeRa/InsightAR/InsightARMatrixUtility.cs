/*
 * Turns a 4x4 pose matrix into a Unity position and rotation: the translation column gives the
 * position with z negated, and the quaternion built from the matrix has z and w negated, mirroring
 * the pose along z.
 */
using UnityEngine;
namespace SeldeRa.InsightAR{
public class InsightARMatrixUtility
    {
        public static Vector3 GetPosition(Matrix4x4 matrix)
        {
            Vector3 ret = matrix.GetColumn(3);
            ret.z = -ret.z;
            return ret;
        }

        // Extract new local rotation
        public static Quaternion GetRotation(Matrix4x4 matrix)
        {
            Quaternion ret = QuaternionFromMatrix(matrix);
            ret.z = -ret.z;
            ret.w = -ret.w;
            return ret;
        }

        /// <summary>
        /// Magnitudes come from the diagonal, clamped at 0 before the square root; signs come from
        /// the off-diagonal differences. Identity gives w=1 and x=y=z=0.
        /// </summary>
        private static Quaternion QuaternionFromMatrix(Matrix4x4 m) {
            Quaternion ret = new Quaternion();
            ret.w = Mathf.Sqrt( Mathf.Max( 0, 1 + m[0,0] + m[1,1] + m[2,2] ) ) / 2; 
            ret.x = Mathf.Sqrt( Mathf.Max( 0, 1 + m[0,0] - m[1,1] - m[2,2] ) ) / 2; 
            ret.y = Mathf.Sqrt( Mathf.Max( 0, 1 - m[0,0] + m[1,1] - m[2,2] ) ) / 2; 
            ret.z = Mathf.Sqrt( Mathf.Max( 0, 1 - m[0,0] - m[1,1] + m[2,2] ) ) / 2; 
            ret.x *= Mathf.Sign( ret.x * ( m[2,1] - m[1,2] ) );
            ret.y *= Mathf.Sign( ret.y * ( m[0,2] - m[2,0] ) );
            ret.z *= Mathf.Sign( ret.z * ( m[1,0] - m[0,1] ) );
            return ret;
        }
 
    }

}

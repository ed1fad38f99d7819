using SeldeRa.InsightAR;
using UnityEngine;

/// <summary>
/// Reads a camera pose handed over as 16 floats: a 4x4 matrix in column-major order, in the
/// tracker's right-handed frame, turned into Unity's frame as InsightARMatrixUtility does.
/// </summary>
public static class ARUtil
{
    static Matrix4x4 MatrixFromArray(float[] m)
    {
        Matrix4x4 matrix = new Matrix4x4();
        for (int i = 0; i < 16; i++)
        {
            matrix[i] = m[i];
        }
        return matrix;
    }

    public static Vector3 GetCameraPosFromArray(float[] m)
    {
        return InsightARMatrixUtility.GetPosition(MatrixFromArray(m));
    }

    public static Quaternion GetCameraRotFromArray(float[] m)
    {
        return InsightARMatrixUtility.GetRotation(MatrixFromArray(m));
    }
}

// Stand-in for an AR toolkit's matrix helpers (global ARUtilityFunctions), written for this
// project from its one caller (SLAMResultProcessor): real matrix math, not the toolkit's code.
using UnityEngine;

public static class ARUtilityFunctions
{
    /// <summary>
    /// The same transform in a left-handed frame: the z axis is mirrored on both sides (S·M·S with
    /// S = diag(1, 1, -1, 1)), which negates the entries that mix z with x, y or w.
    /// </summary>
    public static Matrix4x4 LHMatrixFromRHMatrix(Matrix4x4 rhm)
    {
        Matrix4x4 lhm = rhm;
        lhm[0, 2] = -rhm[0, 2];
        lhm[1, 2] = -rhm[1, 2];
        lhm[2, 0] = -rhm[2, 0];
        lhm[2, 1] = -rhm[2, 1];
        lhm[2, 3] = -rhm[2, 3];
        lhm[3, 2] = -rhm[3, 2];
        return lhm;
    }

    /// <summary>The rotation that turns z onto the third column and y onto the second.</summary>
    public static Quaternion QuaternionFromMatrix(Matrix4x4 m)
    {
        return Quaternion.LookRotation(m.GetColumn(2), m.GetColumn(1));
    }

    /// <summary>The translation column.</summary>
    public static Vector3 PositionFromMatrix(Matrix4x4 m)
    {
        return m.GetColumn(3);
    }
}

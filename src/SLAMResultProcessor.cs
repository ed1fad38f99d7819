/*
 * Turns one SLAM camera pose, given as text fields, into a pose for Camera.main.
 * ProcessSLAMCamInfo parses a 3x3 rotation and a translation, derives a camera position, and packs
 * both into the shared _4x4Matrix before converting it to left-handed form. UpdateUnityCameraSetup
 * then reads rotation and position back out of that matrix and applies fixed rotations. The matrix
 * persists between calls on the one instance returned by GetSLAMResultProcessor.
 */
using UnityEngine;
using Matrix_Calculate;

public class SLAMResultProcessor
{
    bool _ableToUpdate;
    Vector3 _slamCamT = new Vector3();
    Vector3 _unityCamPosition = new Vector3();
    float[,] _slamCamR = new float[3, 3];
    double[] _slamCamR1D = new double[9];
    Matrix4x4 _4x4Matrix = new Matrix4x4();


    public static float scale = 1;
    public static float offsetX;
    public static float offsetY = 0;
    public static float offsetZ = 0;
    public static Vector3 _cameraRotateEuler;

    private static SLAMResultProcessor _instance;

    private SLAMResultProcessor()
    {
        offsetX = 180;//360;也可以
        offsetY = 0;
        offsetZ = 0;
        // Only the translation and the bottom row are set here; the rotation block is written on
        // every update.
        _4x4Matrix[0, 3] = 0.0f;
        _4x4Matrix[1, 3] = 0.0f;
        _4x4Matrix[2, 3] = 0.0f;
        _4x4Matrix[3, 0] = 0.0f;
        _4x4Matrix[3, 1] = 0.0f;
        _4x4Matrix[3, 2] = 0.0f;
        _4x4Matrix[3, 3] = 1.0f;
    }

    public static SLAMResultProcessor GetSLAMResultProcessor()
    {
        if (_instance == null)
        {
            _instance = new SLAMResultProcessor();
        }
        return _instance;
    }

    public void UpdateUnityCameraSetup(string[] slamCamInfo)
    {
        ProcessSLAMCamInfo(slamCamInfo);

        // Rotation is set first and the 180-degree turn about the camera's own x axis comes after
        // it, because setting localRotation would discard that turn.
        Camera.main.transform.localRotation = QuaternionFromMatrix(_4x4Matrix);
        Camera.main.transform.Rotate(offsetX, 0, 0);

        Camera.main.transform.localPosition = PositionFromMatrix(_4x4Matrix);

        // RotateAround turns position and facing together about the world origin, so it must
        // follow the position assignment; rotating about x before y matters, since swapping them
        // changes the result.
        Camera.main.transform.RotateAround(Vector3.zero, new Vector3(1,0,0), 90);
        Camera.main.transform.RotateAround(Vector3.zero, new Vector3(0,1,0), 90);
    }

    /// <summary>
    /// Fields 2 to 10 are the rotation in row order and fields 12 to 14 the translation. Fields 0,
    /// 1 and 11 are not read, and fewer than 15 fields throw.
    /// </summary>
    private void ProcessSLAMCamInfo(string[] slamCamInfo)
    {
        _ableToUpdate = false;

        //first, get the slam cam pos and rot matrix
        _slamCamR[0, 0] = float.Parse(slamCamInfo[2]);//00
        _slamCamR[0, 1] = float.Parse(slamCamInfo[3]);//01
        _slamCamR[0, 2] = float.Parse(slamCamInfo[4]);//02
        _slamCamR[1, 0] = float.Parse(slamCamInfo[5]);//10
        _slamCamR[1, 1] = float.Parse(slamCamInfo[6]);//11
        _slamCamR[1, 2] = float.Parse(slamCamInfo[7]);//12
        _slamCamR[2, 0] = float.Parse(slamCamInfo[8]);//20
        _slamCamR[2, 1] = float.Parse(slamCamInfo[9]);//21
        _slamCamR[2, 2] = float.Parse(slamCamInfo[10]);//22
        for (int i = 0; i < 9; i++)
        {
            // The same nine values are also kept negated as doubles for the position step.
            _slamCamR1D[i] = -double.Parse(slamCamInfo[i + 2]);
        }
        _slamCamT.x = float.Parse(slamCamInfo[12]);
        _slamCamT.y = float.Parse(slamCamInfo[13]);
        _slamCamT.z = float.Parse(slamCamInfo[14]);

        TransSlamTtoUnityCamPosition();

        // The transpose runs after the position is computed, and that step reads the separate
        // negated copy, not this array.
        _slamCamR = TransRowMajoredMatrixToColMajoredMatrix(_slamCamR);

        AddCamPositionToMatrxi4x4(_unityCamPosition);
        AddCamRotationToMatrxi4x4(_slamCamR);
        _4x4Matrix = ARUtilityFunctions.LHMatrixFromRHMatrix(_4x4Matrix);

        _ableToUpdate = true;
    }

    Quaternion QuaternionFromMatrix(Matrix4x4 m) { return ARUtilityFunctions.QuaternionFromMatrix(m); }
    Vector3 PositionFromMatrix(Matrix4x4 m) { return ARUtilityFunctions.PositionFromMatrix(m); }

    void TransSlamTtoUnityCamPosition()
    {
        CMatrix MotionMatrix = new CMatrix(_slamCamR1D, 3, 3);
        double[] m = new double[3];
        m[0] = _slamCamT.x;
        m[1] = _slamCamT.y;
        m[2] = _slamCamT.z;
        CMatrix M2 = new CMatrix(m, 1, 3);
        // Inverts the negated rotation and multiplies it by T turned into a column, giving -R⁻¹·T;
        // a failed step is only logged.
        MotionMatrix = CMatrix_Operations.inv(MotionMatrix);
        if (!MotionMatrix.is_Matrix_Exist())
        {
            UnityEngine.Debug.Log("inverse mat of R doesn't exsit.");
        }
        MotionMatrix = CMatrix_Operations.dot(MotionMatrix, CMatrix_Operations.trans(M2));
        if (!MotionMatrix.is_Matrix_Exist())
        {
            UnityEngine.Debug.Log("the result mat after dot operation doesn't exsit.");
        }
        _unityCamPosition[0] = float.Parse(MotionMatrix.Matrix_Numbers[0].ToString());
        _unityCamPosition[1] = float.Parse(MotionMatrix.Matrix_Numbers[1].ToString());
        _unityCamPosition[2] = float.Parse(MotionMatrix.Matrix_Numbers[2].ToString());
    }

    float[,] TransRowMajoredMatrixToColMajoredMatrix(float[,] rm)
    {
        float[,] cm = new float[3, 3];
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                cm[i, j] = rm[j, i];
            }
        }
        return cm;
    }

    void AddCamRotationToMatrxi4x4(float[,] r)
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                _4x4Matrix[i, j] = r[i, j];
            }
        }
    }

    void AddCamPositionToMatrxi4x4(Vector3 cp)
    {
        _4x4Matrix[0, 3] = cp.x;
        _4x4Matrix[1, 3] = cp.y;
        _4x4Matrix[2, 3] = cp.z;
    }
}

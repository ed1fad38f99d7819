/*
 * Static helpers that build Unity Vector2, Vector3 and Vector4 values from separate floats,
 * passing each argument unchanged to the constructor.
 */
using UnityEngine;


public class StructWrap
{
    public StructWrap()
    {

    }

    static public Vector4 NewVector4(float px, float py, float pz, float pw)
    {
        return new Vector4(px, py, pz, pw);
    }

    static public Vector3 NewVector3(float px, float py, float pz)
    {
        return new Vector3(px, py, pz);
    }

    static public Vector2 NewVector2(float px, float py)
    {
        return new Vector2(px, py);
    }
}

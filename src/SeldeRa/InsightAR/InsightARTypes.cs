using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace SeldeRa.InsightAR
{
    /// <summary>
    /// Tracking states. None (no result yet) is the only one at or below zero.
    /// </summary>
    public enum InsightARState
    {
        InsightARState_None = 0,
        InsightARState_Initing = 1,
        InsightARState_Init_OK = 2,
        InsightARState_Init_Fail = 3,
        InsightARState_Detecting = 4,
        InsightARState_Detect_OK = 5,
        InsightARState_Tracking = 6,
        InsightARState_Track_Limited = 7,
        InsightARState_Track_Lost = 8,
        InsightARState_Track_Fail = 9
    }

    /// <summary>
    /// What the video recorder reports through its callback.
    /// </summary>
    public enum InsightARCaptureRecordResult
    {
        InsightARRecordInitSuccess = 0,
        InsightARRecordStart = 1,
        InsightARRecordSaveSuccess = 2,
        InsightARRecordDonotStart = 3,
        InsightARRecordAuthorizationStatusDenied = 4
    }

    public enum AR_CAMERA_TORCH
    {
        AR_CAMERA_TORCH_OFF = 0,
        AR_CAMERA_TORCH_ON = 1
    }

    public enum InsightARPlaneAnchorAlignment
    {
        Horizontal = 0,
        Vertical = 1
    }

    // The structs below cross to native code by value: their layouts are the device's.
    [StructLayout(LayoutKind.Sequential)]
    public struct InsightARVector4
    {
        public float x;
        public float y;
        public float z;
        public float w;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct InsightARMatrix4x4
    {
        public InsightARVector4 column0;
        public InsightARVector4 column1;
        public InsightARVector4 column2;
        public InsightARVector4 column3;
    }

    /// <summary>
    /// The camera's pose in the tracker's right-handed frame: position and rotation (x, y, z, w).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct InsightARCameraPose
    {
        public InsightARVector4 position;
        public InsightARVector4 rotation;
    }

    /// <summary>
    /// The video's size, its horizontal and vertical field of view in degrees, and the exposure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct InsightARCameraParam
    {
        public int width;
        public int height;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] fov;
        public float lensAperture;
        public float exposureDuration;
        public float iso;
    }

    /// <summary>
    /// One tracking frame: state (an InsightARState), reason, scene type, camera parameters and pose.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct InsightARResult
    {
        public int state;
        public int reason;
        public int sceneType;
        public InsightARCameraParam param;
        public InsightARCameraPose camera;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct InsightARAnchorData
    {
        public IntPtr identifier;
        public InsightARMatrix4x4 transform;
        public InsightARVector4 center;
        public InsightARVector4 extent;
        public int isValid;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct InsightARPoint
    {
        public float x;
        public float y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct InsightARTextureHandles
    {
        public IntPtr textureY;
        public IntPtr textureCbCr;
    }

    public struct InsightARLightEstimateResult
    {
        public float illuminIntensity;
        public double[] illuminColor;
    }

    public class InsightARPlaneAnchor
    {
        public string identifier;
        public Matrix4x4 transform;
        public InsightARPlaneAnchorAlignment alignment;
        public Vector3 center;
        public Vector3 extent;
        public int isValid;
    }

    public struct InsightARUserHitAnchor
    {
        public string identifier;
        public Vector3 position;
        public int isValid;
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace SeldeRa.InsightAR
{
    /// <summary>
    /// The face tracker's result, parsed from its JSON: a status (negative on failure) and the faces
    /// found. Positions are video pixels of the portrait image: x across its width (the video's
    /// height), y down from its top (along the video's width).
    /// </summary>
    [System.Serializable]
    public class FaceCallback
    {
        [System.Serializable]
        public class Face
        {
            public float[] rect = new float[4];
            public float[] leftEye = new float[2];
            public float[] rightEye = new float[2];
            public float[] nose = new float[2];
            public float[] rotation = { 0, 0, 0, 1 };
            public int mouthOpen;
            public int blink;

            public float Area
            {
                get { return rect[2] * rect[3]; }
            }
        }

        public int status;
        public List<Face> faces = new List<Face>();

        public static FaceCallback CreateFromJSON(string json)
        {
            return JsonUtility.FromJson<FaceCallback>(json);
        }

        public int GetStatus()
        {
            return status;
        }

        public int GetFaceNum()
        {
            return faces == null ? 0 : faces.Count;
        }

        Face MaxAreaFace
        {
            get
            {
                Face max = null;
                if (faces != null)
                {
                    foreach (Face f in faces)
                    {
                        if (max == null || f.Area > max.Area)
                        {
                            max = f;
                        }
                    }
                }
                return max ?? new Face();
            }
        }

        public int GetMaxAreaFaceMouthOpen()
        {
            return MaxAreaFace.mouthOpen;
        }

        public int GetMaxAreaFaceBlink()
        {
            return MaxAreaFace.blink;
        }

        static Vector2 ToScreenUV(float[] p, int height, int width)
        {
            return new Vector2(p[0] / height, 1 - p[1] / width);
        }

        /// <summary>
        /// The eyes as fractions of the screen: xy the left eye, zw the right one.
        /// </summary>
        public Vector4 GetMaxAreaFaceEyesUVs(int height, int width)
        {
            Face face = MaxAreaFace;
            Vector2 left = ToScreenUV(face.leftEye, height, width);
            Vector2 right = ToScreenUV(face.rightEye, height, width);
            return new Vector4(left.x, left.y, right.x, right.y);
        }

        public Vector2 GetMaxAreaFaceNoseUVs(int height, int width)
        {
            return ToScreenUV(MaxAreaFace.nose, height, width);
        }

        /// <summary>
        /// x, y, then width (z) and height (w), in video pixels.
        /// </summary>
        public Vector4 GetMaxAreaFaceRect()
        {
            float[] r = MaxAreaFace.rect;
            return new Vector4(r[0], r[1], r[2], r[3]);
        }

        public Quaternion GetMaxAreaFaceRotation()
        {
            float[] q = MaxAreaFace.rotation;
            return new Quaternion(q[0], q[1], q[2], q[3]);
        }
    }
}

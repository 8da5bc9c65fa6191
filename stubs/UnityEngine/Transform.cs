// Stand-in for the Unity engine (not Unity's code): Transform, in 2D: a position relative to the
// parent, and a rotation about z.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Attach(value);
                SetPositionAndRotation(worldPosition, worldRotation);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => Quaternion.AboutZ(Angle);
            set => localRotation = Quaternion.AboutZ(value.zAngle - (parent == null ? 0 : parent.Angle));
        }

        internal float Angle => localRotation.zAngle + (parent == null ? 0 : parent.Angle);

        /// <summary>
        /// No scale exists here, so points are only turned and moved; Unity's TransformPoint also
        /// applies scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) => position + Turn(point, Angle);

        public Vector3 InverseTransformPoint(Vector3 point) => Turn(point - position, -Angle);

        /// <summary>
        /// Only the z of eulers is used; Unity's Rotate also turns about x and y.
        /// </summary>
        public void Rotate(Vector3 eulers) => localRotation = Quaternion.AboutZ(localRotation.zAngle + eulers.z);

        public void Translate(Vector3 translation) => position += Turn(translation, Angle);

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double radians = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }
}

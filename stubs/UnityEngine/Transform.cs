// Stand-in for the Unity engine: Transform. position and rotation are world values; a child's follow
// its parent's. Rotations are System.Numerics quaternions.
using System.Collections.Generic;
using Q = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform padre;
        internal readonly List<Transform> hijos = new List<Transform>();
        internal Q localRotation = Q.Identity;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        internal Vector3 escalaGlobal => padre == null ? localScale : Vector3.Escalar(padre.escalaGlobal, localScale);

        public Vector3 position
        {
            get => padre == null ? localPosition : padre.position + Quaternion.Rotar(padre.rotation, Vector3.Escalar(padre.escalaGlobal, localPosition));
            set => localPosition = padre == null ? value : Vector3.Escalar(Quaternion.Rotar(Q.Inverse(padre.rotation), value - padre.position), Vector3.Inversa(padre.escalaGlobal));
        }

        internal Q rotation
        {
            get => padre == null ? localRotation : padre.rotation * localRotation;
            set => localRotation = Q.Normalize(padre == null ? value : Q.Inverse(padre.rotation) * value);
        }

        public Vector3 eulerAngles => Quaternion.Angulos(rotation);

        public Vector3 localEulerAngles => Quaternion.Angulos(localRotation);

        /// <summary>
        /// The local position, rotation and scale stay as they were, so the world pose changes,
        /// whereas Unity's SetParent(parent) keeps the world pose. A null parent throws here
        /// instead of unparenting, and the old parent keeps this child in its list.
        /// </summary>
        internal void SetParent(Transform parent)
        {
            padre = parent;
            parent.hijos.Add(this);
        }

        public Transform GetChild(int index) => hijos[index];

        // Turns about the object's own axes.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = Q.Normalize(localRotation * Quaternion.Euler(xAngle, yAngle, zAngle));
        }

        // Turns about a world axis through point.
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Q giro = Quaternion.AngleAxis(angle, axis);
            position = point + Quaternion.Rotar(giro, position - point);
            rotation = giro * rotation;
        }
    }
}

// Stand-in for the Unity engine: Camera. It looks along its own +z with +y up; fieldOfView is
// vertical, in degrees; screen points are pixels from the bottom left, with the depth as z.
using System;
using Q = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; }

        public static Camera main
        {
            get
            {
                foreach (GameObject objeto in Motor.escena)
                    if (objeto.GetComponent<Camera>() is Camera camara) return camara;
                return null;
            }
        }

        // Pixels a world unit at that depth.
        float Pixeles(float profundidad) => Screen.height / 2f / (profundidad * MathF.Tan(fieldOfView * MathF.PI / 360));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Rotar(Q.Inverse(transform.rotation), position - transform.position);
            float p = Pixeles(l.z);
            return new Vector3(Screen.width / 2f + l.x * p, Screen.height / 2f + l.y * p, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float p = Pixeles(position.z);
            Vector3 l = new Vector3((position.x - Screen.width / 2f) / p, (position.y - Screen.height / 2f) / p, position.z);
            return transform.position + Quaternion.Rotar(transform.rotation, l);
        }
    }
}

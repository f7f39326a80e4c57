// Stand-in for the Unity engine: Renderer, Material, Shader, the colliders, Rigidbody, Ray and
// RaycastHit. Nothing is drawn and no physics runs; a copied Renderer gets its own material.
namespace UnityEngine
{
    public class Material
    {
        public Color color { get; set; } = Color.white;
        public Shader shader { get; set; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Renderer : Component
    {
        public Material material { get; private set; } = new Material();

        internal override Component Copiar(GameObject destino)
        {
            Renderer copia = (Renderer)base.Copiar(destino);
            copia.material = new Material { color = material.color, shader = material.shader };
            return copia;
        }
    }

    public class Collider : Component
    {
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; }
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; }
        public float height { get; set; }
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; }
        public bool isKinematic { get; set; }
    }

    public struct Ray
    {
    }

    public struct RaycastHit
    {
    }
}

// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour.
// Only the members that src/ and the host call; Instantiate makes a real copy.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Copies the object, its components' fields, its children and its own material.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject copia = Motor.Copiar(original as GameObject, null);
            copia.name += "(Clone)";
            return copia as T;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject objeto) Motor.Quitar(objeto);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();

        public Transform transform { get; }

        // A new object is in the scene until the host makes it a prefab.
        internal GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Motor.escena.Add(this);
        }

        internal T AddComponent<T>() where T : Component, new()
        {
            T componente = new T { gameObject = this };
            componentes.Add(componente);
            return componente;
        }

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Motor.escena.FirstOrDefault(g => g.name == name);

        // Calls the method on every script of the object, with the value where it takes one.
        internal void SendMessage(string methodName, object value)
        {
            bool recibido = false;
            foreach (MonoBehaviour script in componentes.OfType<MonoBehaviour>().ToList())
                recibido |= Motor.Llamar(script, methodName, value);
            if (!recibido) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copiar(GameObject destino)
        {
            Component copia = (Component)MemberwiseClone();
            copia.gameObject = destino;
            return copia;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool iniciado;
    }
}

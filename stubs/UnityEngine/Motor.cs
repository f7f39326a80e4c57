// Stand-in for the Unity engine: the scene and its frame loop, as ../shared/SCOPE.md's rules say.
// Start once before a script's first Update, then the mouse messages, then Update for every script.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Motor
    {
        internal static readonly List<GameObject> escena = new List<GameObject>();

        // The object that took OnMouseDown and gets OnMouseDrag while the button stays held.
        static GameObject agarrado;

        internal static void Reiniciar()
        {
            escena.Clear();
            Resources.prefabs.Clear();
            Input.Reiniciar();
            agarrado = null;
        }

        // Takes the object out of the scene: Resources.Load gives it from now on.
        internal static void Prefab(string nombre, GameObject objeto)
        {
            Quitar(objeto);
            Resources.prefabs[nombre] = objeto;
        }

        // One frame; interfaz runs after the Starts, as the UI's events do.
        internal static void Fotograma(float segundos, Action interfaz)
        {
            Time.deltaTime = segundos;
            List<MonoBehaviour> scripts = escena.SelectMany(g => g.componentes.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.iniciado))
            {
                script.iniciado = true;
                Llamar(script, "Start", null);
            }
            interfaz?.Invoke();
            if (Input.GetMouseButtonDown(0))
            {
                agarrado = Tocado();
                Enviar(agarrado, "OnMouseDown");
            }
            else if (Input.pulsado)
            {
                Enviar(agarrado, "OnMouseDrag");
            }
            foreach (MonoBehaviour script in scripts.Where(s => escena.Contains(s.gameObject)))
                Llamar(script, "Update", null);
            Input.Avanzar();
        }

        static void Enviar(GameObject objeto, string metodo)
        {
            if (objeto == null || !escena.Contains(objeto)) return;
            foreach (MonoBehaviour script in objeto.componentes.OfType<MonoBehaviour>().ToList())
                Llamar(script, metodo, null);
        }

        // Calls a public or private method of the script; an exception is logged and the frame goes on.
        internal static bool Llamar(MonoBehaviour script, string metodo, object valor)
        {
            MethodInfo m = script.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try
            {
                ParameterInfo[] parametros = m.GetParameters();
                // A string names a scene object where the method takes one, as a UI button's object
                // argument does.
                if (parametros.Length > 0 && parametros[0].ParameterType == typeof(GameObject) && valor is string nombre)
                    valor = GameObject.Find(nombre);
                m.Invoke(script, parametros.Length == 0 ? null : new[] { valor });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
            return true;
        }

        // The object whose collider the cursor's ray meets first: a sphere of radius times the
        // largest scale, a capsule as a sphere of half its height.
        static GameObject Tocado()
        {
            Camera camara = Camera.main;
            Vector3 origen = camara.transform.position;
            Vector3 rayo = camara.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1)) - origen;
            GameObject tocado = null;
            float masCerca = float.MaxValue;
            foreach (GameObject objeto in escena)
            {
                float? radio = objeto.GetComponent<SphereCollider>()?.radius ?? objeto.GetComponent<CapsuleCollider>()?.height / 2;
                if (radio == null) continue;
                Vector3 escala = objeto.transform.escalaGlobal;
                float r = radio.Value * Math.Max(Math.Abs(escala.x), Math.Max(Math.Abs(escala.y), Math.Abs(escala.z)));
                Vector3 hacia = origen - objeto.transform.position;
                float a = Vector3.Dot(rayo, rayo), b = Vector3.Dot(rayo, hacia), c = Vector3.Dot(hacia, hacia) - r * r;
                float discriminante = b * b - a * c;
                if (discriminante < 0) continue;
                float t = (-b - MathF.Sqrt(discriminante)) / a;
                if (t < 0) t = (-b + MathF.Sqrt(discriminante)) / a;
                if (t >= 0 && t < masCerca)
                {
                    masCerca = t;
                    tocado = objeto;
                }
            }
            return tocado;
        }

        internal static GameObject Copiar(GameObject original, Transform padre)
        {
            GameObject copia = new GameObject(original.name);
            Transform t = copia.transform, o = original.transform;
            t.localPosition = o.localPosition;
            t.localRotation = o.localRotation;
            t.localScale = o.localScale;
            if (padre != null) t.SetParent(padre);
            foreach (Component componente in original.componentes.Where(c => !(c is Transform)))
                copia.componentes.Add(componente.Copiar(copia));
            foreach (Transform hijo in o.hijos)
                Copiar(hijo.gameObject, t);
            return copia;
        }

        internal static void Quitar(GameObject objeto)
        {
            escena.Remove(objeto);
            foreach (Transform hijo in objeto.transform.hijos)
                Quitar(hijo.gameObject);
        }
    }
}

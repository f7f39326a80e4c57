// Stand-in for the Unity engine: Input, KeyCode, Time, Screen, Application, Debug and Resources.
// The host sets each frame's input; the frame loop moves it on.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, C, D, G, H, L, N, O, S, Delete, LeftControl, RightControl, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public static class Input
    {
        internal static HashSet<KeyCode> teclas = new HashSet<KeyCode>(), antes = new HashSet<KeyCode>();
        internal static bool pulsado, pulsadoAntes;
        internal static float rueda;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) => teclas.Contains(key);

        public static bool GetKeyDown(KeyCode key) => teclas.Contains(key) && !antes.Contains(key);

        /// <summary>
        /// Only button 0 can report a press in this stub; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && pulsado && !pulsadoAntes;

        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? rueda : 0;

        // The keys are held and the wheel turns for one frame only; the button stays as it is.
        internal static void Avanzar()
        {
            antes = teclas;
            teclas = new HashSet<KeyCode>();
            pulsadoAntes = pulsado;
            rueda = 0;
        }

        internal static void Reiniciar()
        {
            teclas = new HashSet<KeyCode>();
            antes = new HashSet<KeyCode>();
            rueda = 0;
            pulsado = pulsadoAntes = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Gives the working directory in this stub, unlike Unity, which gives a per-application
        /// user data folder.
        /// </summary>
        public static string persistentDataPath => Directory.GetCurrentDirectory();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static Object Load(string path) => prefabs.TryGetValue(path, out Object prefab) ? prefab : null;
    }
}

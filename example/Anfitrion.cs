// The host's part: builds what the scene and the prefabs hold (the engine's scene files are not
// written here), then turns each line of standard input into one frame of 0.1 s of input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Anfitrion
{
    /// <summary>
    /// The console text printed last. It lets each frame print "consola: ..." only when the Text
    /// has changed, and comparing strings by value means an unchanged text prints nothing.
    /// </summary>
    static string textoMostrado;

    public static void Main()
    {
        ConstruirEscena();
        Leer();
    }

    // The scene: camera, console, the four camera buttons and ControlGeneral; the prefabs in Resources.
    public static void ConstruirEscena()
    {
        // Clears the scene, the prefabs and the input first, so building again starts from nothing
        // rather than adding a second camera and console.
        Motor.Reiniciar();
        Screen.width = 800;
        Screen.height = 600;
        GameObject camara = new GameObject("Camara");
        camara.AddComponent<Camera>().fieldOfView = 60;
        camara.AddComponent<CameraControl>();
        // The camera looks along +z from z = -20, so the plane z = 0 is at depth 20. With a
        // vertical field of view of 60° over 600 px, a unit there is 300 / (20 · tan 30°) ≈ 25.98
        // px.
        camara.transform.position = new Vector3(0, 0, -20);
        GameObject consola = new GameObject("Consola");
        consola.AddComponent<Text>();
        consola.AddComponent<Consola>();
        // These names are what "boton" lines give to GameObject.Find, so they have to match the
        // input exactly.
        foreach (string boton in new[] { "Left", "RotarDer", "Up", "Down" })
            new GameObject(boton).AddComponent<Button>();
        new GameObject("ControlGeneral").AddComponent<ControlGeneral>();

        GameObject molecula = new GameObject("molecula");
        // Scale 2.5 with radius 0.5 gives Motor's click test a sphere of radius 1.25.
        molecula.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
        molecula.AddComponent<Renderer>();
        molecula.AddComponent<SphereCollider>().radius = 0.5f;
        molecula.AddComponent<Rigidbody>();
        molecula.AddComponent<ControlEsfera>();
        // Motor.Prefab takes the template out of the scene, so Find and the frame loop no longer
        // see it and only Resources.Load gives it.
        Motor.Prefab("molecula", molecula);
        Motor.Prefab("union", Cilindro());
        GameObject doble = new GameObject("Doble");
        doble.AddComponent<ControlDoble>();
        // The two cylinders sit at x = -0.35 and 0.35, 0.7 apart. Each one enters the scene when
        // it is made, and Prefab("Doble") then takes them out again together with their parent.
        foreach (float x in new[] { -0.35f, 0.35f })
        {
            Transform cilindro = Cilindro().transform;
            cilindro.SetParent(doble.transform);
            cilindro.localPosition = new Vector3(x, 0, 0);
        }
        Motor.Prefab("Doble", doble);
        textoMostrado = null;
    }

    /// <summary>
    /// Capsule height 2 at scale y 1 makes Motor's click test treat each cylinder as a sphere of
    /// radius 1.
    /// </summary>
    static GameObject Cilindro()
    {
        GameObject cilindro = new GameObject("union");
        cilindro.transform.localScale = new Vector3(0.3f, 1, 0.3f);
        cilindro.AddComponent<Renderer>();
        CapsuleCollider capsula = cilindro.AddComponent<CapsuleCollider>();
        capsula.radius = 0.5f;
        capsula.height = 2;
        cilindro.AddComponent<Rigidbody>();
        cilindro.AddComponent<ControlCilindro>();
        return cilindro;
    }

    // One line a frame until the end of input; the file panels read their path from the same input.
    public static void Leer()
    {
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            // A missing argument throws IndexOutOfRangeException and a bad number throws
            // FormatException, both before Motor.Fotograma. Such a line is reported and runs no
            // frame.
            try
            {
                // RemoveEmptyEntries makes a blank line an empty array. That still runs one frame,
                // just with no input.
                Fotograma(linea.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.Error.WriteLine("línea no válida: " + linea);
            }
        }
    }

    static void Fotograma(string[] partes)
    {
        string orden = partes.Length > 0 ? partes[0] : "";
        Action boton = null;
        switch (orden)
        {
            case "teclas":
                foreach (string tecla in partes.Skip(1))
                {
                    // Unknown key names are reported and skipped, while the known ones still go
                    // into this frame.
                    if (Enum.TryParse(tecla, out KeyCode codigo)) Input.teclas.Add(codigo);
                    else Console.Error.WriteLine("tecla desconocida: " + tecla);
                }
                break;
            case "clic":
                Input.mousePosition = Punto(partes);
                // This file sets pulsado back to false only in "suelta". Until then, Motor sends
                // OnMouseDrag each frame to the object that took OnMouseDown.
                Input.pulsado = true;
                break;
            case "arrastra":
                Input.mousePosition = Punto(partes);
                break;
            case "suelta":
                Input.pulsado = false;
                break;
            case "rueda":
                Input.rueda = float.Parse(partes[1], CultureInfo.InvariantCulture);
                break;
            case "boton":
                // The words after the method are joined with single spaces, and texto is null when
                // there are none. For example, "boton Doble(Clone) presionada" sends presionada
                // with null.
                string objeto = partes[1], metodo = partes[2], texto = partes.Length > 3 ? string.Join(" ", partes.Skip(3)) : null;
                // The lookup runs inside Motor.Fotograma, after that frame's Starts and before the
                // mouse messages and Update.
                boton = () =>
                {
                    GameObject destino = GameObject.Find(objeto);
                    if (destino == null) Console.Error.WriteLine("no hay objeto " + objeto);
                    else destino.SendMessage(metodo, texto);
                };
                break;
        }
        Motor.Fotograma(0.1f, boton);

        string mostrado = GameObject.Find("Consola").GetComponent<Text>().text;
        if (mostrado != textoMostrado)
        {
            textoMostrado = mostrado;
            Console.WriteLine("consola: " + mostrado);
        }
        // The dump comes after the frame, so it shows the state after that frame's Update. Only
        // the molecules and cylinders have a Renderer, and only the spheres have a tipo.
        if (orden == "escena")
        {
            foreach (GameObject pieza in Motor.escena.Where(g => g.GetComponent<Renderer>() != null))
            {
                string tipo = pieza.GetComponent<ControlEsfera>()?.tipo;
                Color c = pieza.GetComponent<Renderer>().material.color;
                Transform t = pieza.transform;
                Console.WriteLine(FormattableString.Invariant(
                    $"{pieza.name}{(tipo == null ? "" : " " + tipo)} pos={t.position} rot={t.eulerAngles} escala={t.localScale} color=({c.r:F2}, {c.g:F2}, {c.b:F2}, {c.a:F2})"));
            }
        }
    }

    /// <summary>
    /// z is 0 because Motor builds the ray from x and y alone. For example, "clic 400 300" is the
    /// centre of the 800 × 600 screen.
    /// </summary>
    static Vector3 Punto(string[] partes) =>
        new Vector3(float.Parse(partes[1], CultureInfo.InvariantCulture), float.Parse(partes[2], CultureInfo.InvariantCulture), 0);
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// ControlGeneral's lists are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene built by the host and drives it with typed lines, a frame each.
public abstract class Sesion
{
    protected Sesion()
    {
        ControlGeneral.moleculas.Clear();
        ControlGeneral.uniones.Clear();
        ControlGeneral.dobles.Clear();
        ControlGeneral.estaPresionado = false;
        Anfitrion.ConstruirEscena();
    }

    // Runs the lines through the host and gives what the program printed.
    protected static string Correr(params string[] lineas)
    {
        StringWriter salida = new StringWriter();
        Console.SetOut(salida);
        Console.SetIn(new StringReader(string.Join("\n", lineas) + "\n"));
        Anfitrion.Leer();
        return salida.ToString();
    }

    protected static string Clic(double x, double y) => FormattableString.Invariant($"clic {x} {y}\nsuelta");

    protected static string Atomo(string elemento, int x, int y) => "boton ControlGeneral botonPresionado " + elemento + "\n" + Clic(x, y);

    protected static Vector3 Pantalla(GameObject pieza) => Camera.main.WorldToScreenPoint(pieza.transform.position);

    protected static float Distancia(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    protected static bool EnEscena(GameObject pieza) => Motor.escena.Contains(pieza);
}

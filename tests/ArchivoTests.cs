/*
 * Drives the program one input line at a time through Sesion to check saving, opening and a double
 * bond loaded from a file, and reads a saved file straight back with BinaryFormatter to look at
 * the stored numbers. Correr's returned text is what the host printed, so the asserts look for
 * panel titles and "consola:" lines in it. Each test gets its own temporary folder, and Dispose
 * puts back the working directory, which the cancel test changes, before deleting that folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

// Saving and loading through the file panels, and a double bond read from a file.
public class ArchivoTests : Sesion, IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh temporary folder and
    /// records the working directory it started in.
    /// </summary>
    readonly string carpeta = Directory.CreateTempSubdirectory("moleculas").FullName, actual = Directory.GetCurrentDirectory();

    public void Dispose()
    {
        Directory.SetCurrentDirectory(actual);
        Directory.Delete(carpeta, true);
    }

    string Ruta(string nombre) => Path.Combine(carpeta, nombre);

    /// <summary>
    /// Reads the file without the TiposMolecula binder, so the test sees the stored lists just as
    /// they were written.
    /// </summary>
    static Molecula Leer(string ruta)
    {
        using FileStream archivo = File.OpenRead(ruta);
        return (Molecula)new BinaryFormatter().Deserialize(archivo);
    }

    [Fact]
    public void Guardar_y_abrir_devuelve_atomos_y_enlaces_como_eran()
    {
        Correr(Atomo("oxigeno", 400, 300), Atomo("nitrogeno", 300, 300), Atomo("azufre", 500, 200), Atomo("carbono", 450, 450),
            Clic(400, 300), "teclas LeftControl L", Clic(500, 400), "teclas LeftControl D", Clic(300, 200), Atomo("hidrogeno", 250, 250));
        // Describes every atom and bond before saving, so that after reopening the file the scene
        // can be compared piece by piece.
        string[] antes = ControlGeneral.moleculas.Concat(ControlGeneral.uniones).Select(Describir).ToArray();
        string salida = Correr("teclas LeftControl G", Ruta("m.ami"));
        Assert.Contains("Guardar Molecula\n", salida);
        Molecula datos = Leer(Ruta("m.ami"));
        Assert.Equal(5, datos.molPos.Count);
        // Screen x 300 is 100 px left of the centre. At depth 20 one unit is 300 / (20 · tan 30°)
        // ≈ 25.98 px, so the nitrogen is stored at x = -3.85.
        Assert.Equal(-3.85, datos.molPos[1].x, 2);
        // The third atom's blue of 0.016 is the blue part of Color.yellow.
        Assert.Equal(0.016, datos.molColor[2].b, 3);
        Assert.Equal(1.95, datos.linkPos[0].x, 2);
        Assert.Equal(300, datos.linkX[0], 2);
        Assert.Equal(270, datos.linkY[0], 2);

        // Ctrl+A held for two frames opens the panel once.
        salida = Correr(Atomo("hidrogeno", 300, 450), "teclas LeftControl A", Ruta("m.ami"), "teclas LeftControl A", "");
        Assert.Single(salida.Split("Abrir Molecula\n").Skip(1));
        Assert.Equal(antes, ControlGeneral.moleculas.Concat(ControlGeneral.uniones).Select(Describir));
        Assert.Equal(8, Motor.escena.Count(g => g.GetComponent<Renderer>() != null));
    }

    static string Describir(GameObject pieza)
    {
        Color c = pieza.GetComponent<Renderer>().material.color;
        // The rotation is compared by where it sends Vector3.up, so a turn about a piece's own y
        // axis is not part of the description.
        return FormattableString.Invariant($"{pieza.GetComponent<ControlEsfera>()?.tipo} {pieza.transform.position} {pieza.transform.localScale} {Quaternion.Rotar(pieza.transform.rotation, Vector3.up)} {c.r} {c.g} {c.b}");
    }

    [Fact]
    public void Enlace_doble_de_un_archivo_se_elige_arrastra_gira_y_borra()
    {
        // The file holds one black atom at x = -5 and one double bond at the origin with zero
        // angles, and no simple bonds.
        Molecula datos = new Molecula();
        datos.molPos.Add(new SerializableVector3(-5, 0, 0));
        datos.molColor.Add(new SerializableColor(0, 0, 0, 1));
        datos.linkPosDouble.Add(new SerializableVector3(0, 0, 0));
        datos.linkXDouble.Add(0);
        datos.linkYDouble.Add(0);
        datos.linkZDouble.Add(0);
        using (FileStream archivo = File.Create(Ruta("doble.ami")))
            new BinaryFormatter().Serialize(archivo, datos);

        Correr("teclas LeftControl A", Ruta("doble.ami"), "arrastra 400 300");
        GameObject doble = ControlGeneral.dobles.Single();
        Transform t1 = doble.transform.GetChild(0), t2 = doble.transform.GetChild(1);
        Assert.Equal("(-0.35, 0.00, 0.00)", t1.position.ToString());
        // The name carries "(Clone)" because Instantiate adds it to the copy made from the Doble
        // prefab.
        Assert.Contains("consola: enlace doble seleccionada", Correr("boton Doble(Clone) presionada"));
        Correr("arrastra 426 274", "boton Doble(Clone) elige");
        // The two children sit at x = -0.35 and 0.35, so moving the bond must keep them 0.7 apart.
        Assert.Equal(0.7, Distancia(t1.position, t2.position), 3);
        // The bond is not rotated, so t2 minus 0.35 in x is its centre. Mapping that centre to
        // (426, 274) at depth 20 means it sits under the cursor, about one unit right and one unit
        // down from the screen centre.
        Assert.Equal("(426.00, 274.00, 20.00)", Camera.main.WorldToScreenPoint(t2.position + new Vector3(-0.35f, 0, 0)).ToString());

        Assert.Contains("consola: enlace doble rotado a la izquierda", Correr("boton ControlGeneral controlRotarUnion"));
        Assert.Equal(15, t1.eulerAngles.z, 3);
        Assert.Equal(15, t2.eulerAngles.z, 3);
        Assert.Contains("consola: enlace doble rotado a la derecha", Correr("boton ControlGeneral controlRotarUnionder", "boton ControlGeneral controlRotarUnionder"));
        // A left turn of 15 followed by two right turns leaves -15. Angulos wraps that to 345.
        Assert.Equal(345, t2.eulerAngles.z, 3);

        // Screen x 270 is 130 px left of the centre, which is 130 / 25.98 ≈ 5 units. That puts the
        // click on the atom at x = -5, so the bond loses its selection.
        Correr(Clic(270, 300));
        Assert.False(doble.GetComponent<ControlDoble>().seleccionada);
        Assert.Contains("consola: enlace doble eliminado", Correr("boton Doble(Clone) presionada", "teclas Delete"));
        Assert.Empty(ControlGeneral.dobles);
        Assert.False(EnEscena(t1.gameObject));
    }

    [Fact]
    public void Paneles_cancelados_no_escriben_ni_borran()
    {
        // With the working directory set to the temporary folder, a save that wrote to a relative
        // path despite the cancel would leave a file where the next assert looks.
        Directory.SetCurrentDirectory(carpeta);
        Correr(Atomo("oxigeno", 400, 300), "teclas LeftControl G", "");
        Assert.Empty(Directory.GetFiles(carpeta));
        // The first panel is cancelled by the empty line, and the next blank line is a frame with
        // no keys. The second panel names a file that does not exist, so the stub panel gives no
        // path.
        string salida = Correr("teclas LeftControl A", "", "", "teclas LeftControl A", Ruta("no.ami"));
        Assert.Contains("Abrir Molecula\n", salida);
        Assert.True(EnEscena(ControlGeneral.moleculas.Single()));

        // A file that is not a molecule keeps the scene too.
        File.WriteAllText(Ruta("roto.ami"), "no es una molécula");
        // The file exists but does not hold a Molecula, so reading it fails and the scene keeps
        // its one atom.
        Correr("", "teclas LeftControl A", Ruta("roto.ami"));
        Assert.True(EnEscena(ControlGeneral.moleculas.Single()));
    }
}

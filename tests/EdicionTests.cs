/*
 * Tests that drive the molecule editor through typed input lines and check the scene it leaves
 * behind. Each test starts from the fresh scene that the Sesion constructor builds. Correr feeds
 * the lines to the host and returns what was printed. Clic is a press followed by a release, and
 * Atomo presses an element button and then clicks where the atom should go. The checks read
 * ControlGeneral's static lists of atoms and bonds, the transforms and colours of the pieces, the
 * console text and the main camera. Pantalla turns world positions into screen pixels, so the
 * checks can compare them with where the clicks landed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start, atoms, bonds, selection, dragging, turning, deleting and the camera.
public class EdicionTests : Sesion
{
    [Fact]
    public void Inicio_encuentra_la_consola_y_coloca_los_botones()
    {
        // An empty line runs a single frame, so the scene's startup has happened before anything
        // is checked.
        Correr("");
        Text texto = GameObject.Find("Consola").GetComponent<Text>();
        // The same Text component must be shared by ControlGeneral.consola and the Consola
        // component, so both write to one console.
        Assert.Same(texto, ControlGeneral.consola);
        Assert.Same(texto, GameObject.Find("Consola").GetComponent<Consola>().m_MyText);
        Assert.Equal("(-350.00, -230.00, 0.00)", GameObject.Find("Left").transform.localPosition.ToString());
        Assert.Equal("(-250.00, -230.00, 0.00)", GameObject.Find("RotarDer").transform.localPosition.ToString());
        Assert.Equal("(-300.00, -180.00, 0.00)", GameObject.Find("Up").transform.localPosition.ToString());
        Assert.Equal("(-300.00, -280.00, 0.00)", GameObject.Find("Down").transform.localPosition.ToString());
    }

    /// <summary>
    /// tipo is the unaccented type stored on the atom, while nombre is the accented word used in
    /// the prompt, which is why both are passed.
    /// </summary>
    [Theory]
    [InlineData("teclas LeftControl O", "oxigeno", "oxígeno", 1, 0, 0, 2.5)]
    [InlineData("teclas RightControl N", "nitrogeno", "nitrógeno", 0, 0, 1, 2.5)]
    [InlineData("boton ControlGeneral botonPresionado carbono", "carbono", "carbono", 0, 0, 0, 2.5)]
    [InlineData("teclas LeftControl S", "azufre", "azufre", 1, 0.92f, 0.016f, 2.5)]
    [InlineData("boton ControlGeneral botonPresionado hidrogeno", "hidrogeno", "hidrógeno", 1, 1, 1, 1.6)]
    public void Atomo_en_el_cursor_con_su_color_y_tipo(string orden, string tipo, string nombre, float r, float g, float b, float escala)
    {
        string salida = Correr(orden, Clic(600, 300));
        Assert.Contains("consola: haz click en la parte de la pantalla donde quieras crear el " + nombre + "\n", salida);
        // Single fails unless the one click made exactly one atom.
        GameObject atomo = ControlGeneral.moleculas.Single();
        Assert.Equal(tipo, atomo.GetComponent<ControlEsfera>().tipo);
        Assert.Equal(new Color(r, g, b), atomo.GetComponent<Renderer>().material.color);
        Assert.Equal("(7.70, 0.00, 0.00)", atomo.transform.position.ToString());
        // Hydrogen is drawn smaller, at 1.6 against 2.5 for the rest, and the scale is compared to
        // 3 decimal places.
        Assert.Equal(escala, atomo.transform.localScale.x, 3);
        // A screen z of 20 is the atom's depth from the camera, which sits 20 units from the
        // origin as the camera test shows.
        Assert.Equal(20, Pantalla(atomo).z, 3);
    }

    [Fact]
    public void Enlace_simple_desde_el_atomo_seleccionado()
    {
        Correr(Atomo("carbono", 400, 300), Clic(400, 300), "teclas LeftControl L", Clic(400, 400));
        GameObject enlace = ControlGeneral.uniones.Single();
        Assert.Equal(Color.white, enlace.GetComponent<Renderer>().material.color);
        Assert.Equal("(0.00, 2.25, 0.00)", enlace.transform.position.ToString());
    }

    public static TheoryData<int, int> Cuartos_y_sectores()
    {
        TheoryData<int, int> datos = new TheoryData<int, int>();
        // 4 quarters times 6 sectors gives 24 cases.
        for (int cuartos = 0; cuartos < 4; cuartos++)
            for (int sector = 0; sector < 6; sector++)
                datos.Add(cuartos, sector);
        return datos;
    }

    // A click in the middle of a 60-degree sector around the atom gives a bond pointing there on
    // screen, whichever quarter the camera has been turned to.
    [Theory]
    [MemberData(nameof(Cuartos_y_sectores))]
    public void Enlace_hacia_el_sector_del_clic_en_cada_cuarto(int cuartos, int sector)
    {
        // Sector 0 gives 30 degrees, so x = 400 + 100·cos30 ≈ 486.6 and y = 300 + 100·sin30 = 350,
        // the middle of the 0–60 sector.
        double angulo = 60 * sector + 30;
        double x = 400 + 100 * Math.Cos(angulo * Math.PI / 180), y = 300 + 100 * Math.Sin(angulo * Math.PI / 180);
        // Repeat emits the goRight line cuartos times before the atom is placed, so for example
        // cuartos = 2 turns the camera twice first.
        Correr(string.Concat(Enumerable.Repeat("boton Camara goRight\n", cuartos)) + Atomo("oxigeno", 400, 300),
            Clic(400, 300), "boton ControlGeneral botonPresionado enlace", Clic(x, y));
        Vector3 enlace = Pantalla(ControlGeneral.uniones.Single());
        double visto = Math.Atan2(enlace.y - 300, enlace.x - 400) * 180 / Math.PI;
        // Atan2 returns values in (−180, 180], and adding 360 then taking mod 360 maps them onto
        // [0, 360). For example, −90 becomes 270, which is sector 4's angle.
        Assert.Equal(angulo, (visto + 360) % 360, 1);
        // The bond's centre is always 2.25 units from the origin, whatever the direction or the
        // camera quarter.
        Assert.Equal(2.25, Distancia(ControlGeneral.uniones[0].transform.position, Vector3.zero), 3);
    }

    [Fact]
    public void Enlace_doble_de_dos_cilindros_girados_igual()
    {
        // A click at (500, 350) lies about 26.6 degrees from the atom on screen, which falls in
        // the 0–60 sector.
        Correr(Atomo("carbono", 400, 300), Clic(400, 300), "teclas LeftControl D", Clic(500, 350));
        Assert.Equal(2, ControlGeneral.uniones.Count);
        Transform a = ControlGeneral.uniones[0].transform, b = ControlGeneral.uniones[1].transform;
        Assert.Equal(a.eulerAngles.ToString(), b.eulerAngles.ToString());
        // An angle of 300 about z is −60 degrees. That turns a piece lying along y toward 30
        // degrees, the middle of the sector.
        Assert.Equal("(0.00, 0.00, 300.00)", a.eulerAngles.ToString());
        // The two cylinders of a double bond are placed side by side, 0.7 units apart.
        Assert.Equal(0.7, Distancia(a.position, b.position), 3);
        Assert.Equal("(0.30, 0.40, 0.30)", b.localScale.ToString());
    }

    [Fact]
    public void Seleccionar_y_arrastrar_un_atomo()
    {
        // Pressing on the sulphur atom selects it and deselects the oxygen. Its final screen
        // position is the last drag point, not the release.
        string salida = Correr(Atomo("oxigeno", 400, 300), Atomo("azufre", 500, 300), Clic(400, 300), "clic 500 300", "arrastra 550 250", "arrastra 560 200", "suelta");
        Assert.Contains("consola: molécula seleccionada", salida);
        Assert.False(ControlGeneral.moleculas[0].GetComponent<ControlEsfera>().seleccionada);
        Assert.Same(ControlGeneral.moleculas[1], ControlGeneral.getSeleccionado());
        Assert.Equal("(560.00, 200.00, 20.00)", Pantalla(ControlGeneral.moleculas[1]).ToString());
    }

    [Fact]
    public void Seleccionar_y_arrastrar_un_enlace_simple()
    {
        Correr(Atomo("oxigeno", 400, 300), Clic(400, 300), "teclas LeftControl L", Clic(500, 400));
        GameObject enlace = ControlGeneral.uniones.Single();
        Vector3 antes = Pantalla(enlace);
        // The press lands 5 pixels right of the bond's centre but still hits the cylinder. The
        // bond keeps the same offset from the pointer, so the 45-pixel drag moves it 40 pixels.
        // Invariant formatting keeps a decimal point in the typed numbers under any culture.
        string salida = Correr(FormattableString.Invariant($"clic {antes.x + 5} {antes.y}"), FormattableString.Invariant($"arrastra {antes.x + 45} {antes.y - 20}"), "suelta");
        Assert.Contains("consola: enlace simple seleccionada", salida);
        Assert.Same(enlace, ControlGeneral.getSeleccionado());
        Vector3 despues = Pantalla(enlace);
        Assert.Equal(antes.x + 40, despues.x, 2);
        Assert.Equal(antes.y - 20, despues.y, 2);
        Assert.Equal(antes.z, despues.z, 3);
    }

    [Fact]
    public void Girar_el_enlace_seleccionado()
    {
        Correr(Atomo("oxigeno", 400, 300), Clic(400, 300), "teclas LeftControl L", Clic(400, 400));
        Transform enlace = ControlGeneral.uniones[0].transform;
        Vector3 p = Pantalla(enlace.gameObject);
        // Clicking at the bond's own screen position selects it.
        Correr(Clic(p.x, p.y));
        Assert.Contains("consola: enlace rotado a la izquierda", Correr("boton ControlGeneral controlRotarUnion"));
        // Each turn is 15 degrees. Two right turns from 15 bring z to −15, stored as 345.
        Assert.Equal(15, enlace.localEulerAngles.z, 3);
        Assert.Contains("consola: enlace rotado a la derecha", Correr("boton ControlGeneral controlRotarUnionder", "boton ControlGeneral controlRotarUnionder"));
        Assert.Equal(345, enlace.localEulerAngles.z, 3);
    }

    [Fact]
    public void Borrar_la_pieza_seleccionada_o_una_dada()
    {
        Correr(Atomo("oxigeno", 400, 300), Atomo("carbono", 300, 300), Clic(400, 300), "teclas LeftControl L", Clic(400, 400));
        GameObject oxigeno = ControlGeneral.moleculas[0], carbono = ControlGeneral.moleculas[1], enlace = ControlGeneral.uniones[0];
        Assert.Contains("consola: molécula eliminada", Correr(Clic(400, 300), "teclas Delete"));
        Assert.False(EnEscena(oxigeno));
        Assert.DoesNotContain(oxigeno, ControlGeneral.moleculas);
        Vector3 p = Pantalla(enlace);
        Assert.Contains("consola: enlace simple eliminado", Correr(Clic(p.x, p.y), "teclas Delete"));
        Assert.Empty(ControlGeneral.uniones);
        // Deleting by the name "molecula(Clone)" removes the one atom left, the carbon.
        Correr("boton ControlGeneral destroyGameObject molecula(Clone)");
        Assert.False(EnEscena(carbono));
    }

    // Mistakes the code checks: a bond with no atom selected, a turn with no bond selected, Delete
    // with nothing selected.
    [Fact]
    public void Errores_inofensivos()
    {
        Assert.Contains("consola: Seleccione un átomo\n", Correr("boton ControlGeneral botonPresionado enlace", Clic(400, 400)));
        Assert.Empty(ControlGeneral.uniones);
        Correr(Atomo("oxigeno", 400, 300));
        Assert.Contains("consola: no se pudo efectuar rotación", Correr("boton ControlGeneral controlRotarUnion"));
        // Delete with nothing selected prints nothing and removes nothing.
        Assert.Equal("", Correr("teclas Delete"));
        Assert.True(EnEscena(ControlGeneral.moleculas.Single()));
        // With an atom selected instead of a bond, a turn still fails.
        Correr(Clic(400, 300));
        Assert.Contains("consola: no se pudo efectuar rotación", Correr("boton ControlGeneral controlRotarUnionder"));
    }

    [Fact]
    public void Camara_orbita_gira_un_cuarto_y_acerca()
    {
        Transform camara = Camera.main.transform;
        Correr("teclas RightArrow", "teclas RightArrow");
        // Each arrow press turns the camera 4 degrees, so two right presses give −8, stored as
        // 352.
        Assert.Equal(352, camara.localEulerAngles.y, 2);
        Correr("teclas LeftArrow", "teclas LeftArrow", "teclas UpArrow");
        Assert.Equal(356, camara.localEulerAngles.x, 2);
        // The arrow keys orbit the camera while keeping it 20 units from the origin.
        Assert.Equal(20, Distancia(camara.position, Vector3.zero), 3);
        Correr("teclas DownArrow", "boton Camara goRight");
        // The goRight button moves the camera a full quarter, to (−20, 0, 0), rather than a small
        // step.
        Assert.Equal(0, Distancia(new Vector3(-20f, 0f, 0f), camara.position), 3);
        Correr("boton Camara goLeft", "boton Camara goDown");
        Assert.Equal(0, Distancia(new Vector3(0f, 20f, 0f), camara.position), 3);
        Correr("boton Camara goUp");
        Assert.Equal(0, Distancia(new Vector3(0f, 0f, -20f), camara.position), 3);
        Correr("rueda 1");
        // Scroll values set the field of view: 1 gives 50, −20 widens it to 150 and 30 narrows it
        // to 15.
        Assert.Equal(50, Camera.main.fieldOfView, 3);
        Correr("rueda -20");
        Assert.Equal(150, Camera.main.fieldOfView, 3);
        Correr("rueda 30");
        Assert.Equal(15, Camera.main.fieldOfView, 3);
    }
}

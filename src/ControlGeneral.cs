/*
 * Runs a Unity molecule editor from one scene object whose static fields hold all shared state:
 * the lists of atom spheres, single-link cylinders and double links, the array of creation-mode
 * flags, and the on-screen console text. Buttons and Ctrl-key shortcuts call botonPresionado,
 * which writes a prompt and raises one flag. createGameObject then builds an atom at the mouse, or
 * a link swung around the selected object into a 60-degree sector. Selection, deletion and link
 * rotation all go through getSeleccionado, and save and load round-trip the scene through
 * BinaryFormatter. Start must run first, since it assigns consola and controlCreacion.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


/// <summary>
/// Static members are shared by every instance and can be reached from other scripts without a
/// reference. The non-static methods (botonPresionado, deletion, rotation, save and load) need a
/// reference to the instance in the scene.
/// </summary>
public class ControlGeneral : MonoBehaviour
{
    /// <summary>
    /// Holds one flag per creation mode, indexed 0 "oxigeno", 1 "nitrogeno", 2 "carbono", 3
    /// "azufre", 4 "hidrogeno", 5 "enlace", 6 "doble". A value of 1 means armed and 0 means idle.
    /// The same indices are the nombre values that createGameObject switches on. The array is null
    /// until Start allocates it, so unsetBotones, botonPresionado and createGameObject throw if
    /// they are called earlier.
    /// </summary>
    public static int[] controlCreacion;

    public static Vector3 mousepos;
    public static RaycastHit hit;

    public static Vector3 hitPosition;
    public static Ray ray;

    /// <summary>
    /// Holds every atom sphere that is created or loaded. getSeleccionado, deseleccionar, save and
    /// load walk this list, and they need each element to carry a ControlEsfera and a Renderer.
    /// </summary>
    public static List<GameObject> moleculas = new List<GameObject>();
    /// <summary>
    /// Holds the single-link cylinders, and each one needs a ControlCilindro. createGameObject case
    /// 6 adds both cylinders of a double link here as well, so this list is not limited to single
    /// links.
    /// </summary>
    public static List<GameObject> uniones = new List<GameObject>();
    /// <summary>
    /// Holds the double-link objects, and each one needs a ControlDoble. load fills this list from
    /// the "Doble" prefab. save reads child 0 of each entry, so every entry needs at least one
    /// child.
    /// </summary>
    public static List<GameObject> dobles = new List<GameObject>();
    public static bool yaSeAviso = false;

    /// <summary>
    /// Points to the console Text that Start finds by name. Every prompt and status message
    /// overwrites whatever it showed before, so only the latest message is visible.
    /// </summary>
    public static Text consola;
    /// <summary>
    /// These four buttons are found by GameObject name in Start and are only repositioned there.
    /// </summary>
    private Button up;
    private Button down;
    private Button left;
    private Button right;

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns null when no active object has this name, and calling
        // GetComponent on that null throws. The scene therefore needs an active "Consola" that
        // carries a Text.
        consola = GameObject.Find("Consola").GetComponent<Text>();

        // Allocates seven slots, one for each case of botonPresionado. A new int array already
        // starts at zero, and the loop writes the same idle zeros.
        controlCreacion = new int[7];
        for (int i = 0; i < controlCreacion.Length; i++)
        {
            controlCreacion[i] = 0;
        }
        left = GameObject.Find("Left").GetComponent<Button>();
        // The button stored in right comes from the object named "RotarDer", not from one named
        // "Right".
        right = GameObject.Find("RotarDer").GetComponent<Button>();
        up = GameObject.Find("Up").GetComponent<Button>(); 
        down = GameObject.Find("Down").GetComponent<Button>();

        // Positions are relative to the parent's origin and use integer half-screen sizes. Example
        // on an 800x600 screen: left is at (-350,-230), right at (-250,-230), up at (-300,-180)
        // and down at (-300,-280). That forms a cross centred at x -300, and it sits 100 px from
        // the left edge and 70 px above the bottom when the parent's origin is the screen centre.
        // The screen size is read only once here.
        left.transform.localPosition = new Vector3(-(Screen.width/2-50), -(Screen.height / 2 -70), 0);
        right.transform.localPosition = new Vector3(-(Screen.width / 2 - 150), -(Screen.height / 2 - 70), 0);
        up.transform.localPosition = new Vector3(-(Screen.width / 2 - 100), -(Screen.height / 2 - 120), 0);
        down.transform.localPosition = new Vector3(-(Screen.width / 2 - 100), -(Screen.height / 2 - 20), 0);
    }

    /// <summary>
    /// Stays true from the first button press until createGameObject finishes and resets it to
    /// false.
    /// </summary>
    public static bool estaPresionado = false;
    /// <summary>
    /// Arms one creation mode by name: it clears all flags, sets the flag that matches the name,
    /// and writes the matching prompt. An unknown name matches no case, but it still sets
    /// estaPresionado. In that case the flags are cleared if a mode was already armed, and
    /// otherwise they are left as they were.
    /// </summary>
    public void botonPresionado(string name)
    {
        // When a mode is already armed, a second press wipes every flag before the new mode is
        // chosen. Each case also calls unsetBotones, so for a known name exactly one flag is 1
        // afterwards.
        if (estaPresionado)
        {
            for (int i = 0; i < controlCreacion.Length; i++)
            {
                controlCreacion[i] = 0;
            }
        }
        else
        {
            estaPresionado = true;
        }
        // Each case name maps to its flag index, and Update passes these same strings from its
        // Ctrl-key shortcuts. The text of each prompt is written to consola immediately.
        switch (name)
        {
            case "oxigeno":
                consola.text = "haz click en la parte de la pantalla donde quieras crear el oxígeno";
                unsetBotones();
                controlCreacion[0] = 1;
                break;
            case "nitrogeno":
                unsetBotones();
                controlCreacion[1] = 1;
                consola.text = "haz click en la parte de la pantalla donde quieras crear el nitrógeno";
                break;
            case "carbono":
                unsetBotones();
                consola.text = "haz click en la parte de la pantalla donde quieras crear el carbono";
                controlCreacion[2] = 1;
                break;
            case "azufre":
                unsetBotones();
                consola.text = "haz click en la parte de la pantalla donde quieras crear el azufre";
                controlCreacion[3] = 1;
                break;
            case "hidrogeno":
                unsetBotones();
                consola.text = "haz click en la parte de la pantalla donde quieras crear el hidrógeno";
                controlCreacion[4] = 1;
                break;
            case "enlace":
                unsetBotones();
                consola.text = "haz click en la parte de la pantalla donde quieras crear el enlace";
                controlCreacion[5] = 1;
                
                break;
            case "doble":
                unsetBotones();
                consola.text = "haz click en la parte de la pantalla donde quieras crear el enlace doble";
                controlCreacion[6] = 1;
                break;
           
        }
    }

    /// <summary>
    /// Returns the first selected object. It checks atoms first, then single links, then double
    /// links, each in list order, so if several objects are selected the earliest atom wins. It
    /// returns null when nothing is selected. Every element must carry the matching control
    /// component, because GetComponent would otherwise return null and reading seleccionada would
    /// throw.
    /// </summary>
    public static GameObject getSeleccionado()
    {
        GameObject x;
        for(int i = 0; i < moleculas.Count; i++)
        {
            x = moleculas[i];
            if (x.GetComponent<ControlEsfera>().seleccionada)
            {
                return x;
            }
        }
        for (int i = 0; i < uniones.Count; i++)
        {
            x = uniones[i];
            if (x.GetComponent<ControlCilindro>().seleccionada)
            {
                return x;
            }
        }
        for (int i = 0; i < dobles.Count; i++)
        {
            x = dobles[i];
            if (x.GetComponent<ControlDoble>().seleccionada)
            {
                return x;
            }
        }

        return null;
    }

    /// <summary>
    /// Builds the object for creation mode nombre, using the same indices as controlCreacion. Cases
    /// 0 to 4 load the "molecula" prefab, colour it, set ControlEsfera.tipo and place it under the
    /// mouse. Cases 5 and 6 need a selected object as their anchor. They read the camera's yaw to
    /// choose one of four view quadrants, compute the cursor's angle around the anchor on screen,
    /// and swing the link cylinders into one of six 60-degree sectors. Any other nombre creates
    /// nothing and only clears the flags.
    /// </summary>
    public static void createGameObject(int nombre)
    {
        GameObject plantilla, go;
        // Unity reports local Euler angles in the range 0 to 360. Only y, the yaw, is used below
        // to choose the view quadrant.
        float x=Camera.main.transform.localEulerAngles.x;
        float y = Camera.main.transform.localEulerAngles.y;
        float z = Camera.main.transform.localEulerAngles.z;
        Debug.Log(y);
        switch (nombre)
        {
            case 0:
                unsetBotones();
                controlCreacion[0] = 1;
                // Resources.Load looks up "molecula" in a Resources folder and returns null if it
                // is not there. Instantiate then throws on that null template.
                plantilla = Resources.Load("molecula") as GameObject;
                go = Instantiate(plantilla);
                // Assigning material.color through the renderer gives this object its own
                // material, so each atom keeps its own colour. load depends on these exact colours
                // (red, blue, black, yellow, white) to work out tipo when it rebuilds the atoms.
                go.GetComponent<Renderer>().material.color = Color.red;
                go.GetComponent<ControlEsfera>().tipo = "oxigeno";
                // Input.mousePosition has z 0, so the depth becomes 20. ScreenToWorldPoint then
                // places the atom 20 world units in front of the camera, on the line through the
                // cursor.
                go.GetComponent<Transform>().position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20));
                moleculas.Add(go);
                break;
            case 1:
                unsetBotones();
                controlCreacion[1] = 1;
                plantilla = Resources.Load("molecula") as GameObject;
                go = Instantiate(plantilla);
                go.GetComponent<Renderer>().material.color = Color.blue;
                go.GetComponent<ControlEsfera>().tipo = "nitrogeno";
                go.GetComponent<Transform>().position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20));
                moleculas.Add(go);
                break;
            case 2:
                unsetBotones();
                controlCreacion[2] = 1;
                plantilla = Resources.Load("molecula") as GameObject;
                go = Instantiate(plantilla);
                go.GetComponent<Renderer>().material.color = Color.black;
                go.GetComponent<ControlEsfera>().tipo = "carbono";
                go.GetComponent<Transform>().position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20));
                moleculas.Add(go);
                break;
            case 3:
                unsetBotones();
                controlCreacion[3] = 1;
                plantilla = Resources.Load("molecula") as GameObject;
                go = Instantiate(plantilla);
                go.GetComponent<Renderer>().material.color = Color.yellow;
                go.GetComponent<ControlEsfera>().tipo = "azufre";
                go.GetComponent<Transform>().position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20));
                moleculas.Add(go);
                break;
            case 4:
                unsetBotones();
                controlCreacion[4] = 1;
                plantilla = Resources.Load("molecula") as GameObject;
                go = Instantiate(plantilla);
                go.GetComponent<Renderer>().material.color = Color.white;
                go.GetComponent<ControlEsfera>().tipo = "hidrogeno";
                go.GetComponent<Transform>().position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20));
                // Subtracts 0.9 from each axis instead of multiplying. With a prefab scale of 1,
                // hydrogen ends up at 0.1. load repeats the same subtraction, so a reloaded
                // hydrogen matches a newly created one.
                go.GetComponent<Transform>().localScale -= new Vector3(0.9f, 0.9f, 0.9f);
                moleculas.Add(go);
                break;
            case 5:
                unsetBotones();
                // This prompt replaces the "enlace" prompt whether or not an anchor is found.
                consola.text = "Seleccione un átomo, presione el botón de crear enlace y haga click en el lugar donde desee que se cree el enlace (Solo se creará en ángulos de 60 grados)";
                // The anchor can be any selected object, because getSeleccionado searches links as
                // well as atoms.
                GameObject origen = getSeleccionado();
                // Without a selection nothing is instantiated, and the else branch only shows
                // "Seleccione un átomo".
                if (origen!=null)
                {
                    controlCreacion[5] = 1;
                    plantilla = Resources.Load("union") as GameObject;
                    go = Instantiate(plantilla);

                    go.GetComponent<Renderer>().material.color = Color.white;
                    Vector3 mousePos;
                    Vector3 origenPantalla;

                    // Chooses a yaw quadrant: 315 to 45, 45 to 135, 225 to 315 and 135 to 225.
                    // Together these four tests cover the whole 0 to 360 range, so exactly one
                    // branch runs. Each branch maps the same screen sectors to its own world axes
                    // and angles.
                    if (y >= 315 || y < 45)
                    {
                        // The z of 20 is carried along, but only x and y feed into the angle.
                        mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20);
                        origenPantalla = Camera.main.WorldToScreenPoint(origen.transform.position);
                        // The differences are origin minus mouse, so (dx, dy) points from the
                        // cursor to the anchor. Subtracting atan2(0,-1), which equals pi, turns
                        // that direction around so it points from the anchor to the cursor.
                        float dx = origenPantalla.x - mousePos.x;
                        float dy = origenPantalla.y - mousePos.y;
                        Debug.Log(dx + ", Y:" + dy);
                        // Worked example: with the cursor 100 px right of the anchor, dx is -100
                        // and dy is 0, atan2 gives pi, and theta is 0. With the cursor above, dx
                        // is 0 and dy is -100, atan2 gives -pi/2, and subtracting pi gives -270
                        // degrees, which wraps to 90. Left gives 180 and below gives 270. theta is
                        // therefore measured counterclockwise from screen right.
                        float theta = Mathf.Atan2(dy, dx) - Mathf.Atan2(0, -1);

                        // Converts radians to degrees. 2 * Mathf.PI is a float, so this is not
                        // integer division.
                        theta *= 360 / (2 * Mathf.PI);
                        // Before this line theta lies in (-360, 0], so adding 360 to negative
                        // values brings every result into [0, 360).
                        if (theta < 0f) theta += 360f;
                        Debug.Log("Angulo"+theta);


                        // Starts the cylinder 2.25 units straight above the anchor. Every later
                        // RotateAround uses the anchor's position as its pivot, so the link keeps
                        // that distance from the anchor while it swings.
                        go.GetComponent<Transform>().position = new Vector3(origen.transform.position.x, origen.transform.position.y + 2.25f, origen.transform.position.z);
                        // Each sector tilts the link away from upright by how far its centre lies
                        // from 90 degrees. Sectors centred at 30 and 150 tilt 60, 90 stays
                        // upright, 210 and 330 tilt 120, and 270 tilts 180 to point straight down.
                        // Right-hand sectors tilt about Vector3.back and left-hand ones about
                        // Vector3.forward.
                        if (theta >= 0 && theta < 60)
                        {
                            // The 90-degree turn about the vertical axis does not move a cylinder
                            // that sits straight above the pivot; it only changes its orientation.
                            // The tilt that follows decides where the link ends up, and the order
                            // matters because the tilt acts on the transform after it has been
                            // turned.
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.down, 90);
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.back, 60);
                        }
                        else if (theta >= 60 && theta < 120)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.down, 90);
                        }
                        else if (theta >= 120 && theta < 180)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.down, 90);
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.forward, 60);
                        }
                        else if (theta >= 180 && theta < 240)
                        {
                            // The two lower-left sectors make their vertical turn about Vector3.up
                            // rather than Vector3.down before they tilt.
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.up, 90);
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.forward, 120);
                        }
                        else if (theta >= 240 && theta < 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.up, 90);
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.back, 180);
                        }
                        else if (theta > 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.down, 90);
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.back, 120);
                        }

                    }
                    else if (y >= 45 && y < 135)
                    {
                        mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20);
                        origenPantalla = Camera.main.WorldToScreenPoint(origen.transform.position);
                        float dx = origenPantalla.x - mousePos.x;
                        float dy = origenPantalla.y - mousePos.y;
                        Debug.Log(dx + ", Y:" + dy);
                        float theta = Mathf.Atan2(dy, dx) - Mathf.Atan2(0, -1);

                        theta *= 360 / (2 * Mathf.PI);
                        if (theta < 0f) theta += 360f;
                        Debug.Log("Angulo" + theta);


                        go.GetComponent<Transform>().position = new Vector3(origen.transform.position.x, origen.transform.position.y + 2.25f, origen.transform.position.z);
                        if (theta >= 0 && theta < 60)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.left, 60);
                        }
                        else if (theta >= 60 && theta < 120)
                        {
                        }
                        else if (theta >= 120 && theta < 180)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.right, 60);
                        }
                        else if (theta >= 180 && theta < 240)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.right, 120);
                        }
                        else if (theta >= 240 && theta < 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.left, 180);
                        }
                        else if (theta > 300 )
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.left, 120);
                        }
                    }
                    else if (y >= 225 && y < 315)
                    {
                        mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20);
                        origenPantalla = Camera.main.WorldToScreenPoint(origen.transform.position);
                        float dx = origenPantalla.x - mousePos.x;
                        float dy = origenPantalla.y - mousePos.y;
                        Debug.Log(dx + ", Y:" + dy);
                        float theta = Mathf.Atan2(dy, dx) - Mathf.Atan2(0, -1);

                        theta *= 360 / (2 * Mathf.PI);
                        if (theta < 0f) theta += 360f;
                        Debug.Log("Angulo" + theta);


                        go.GetComponent<Transform>().position = new Vector3(origen.transform.position.x, origen.transform.position.y + 2.25f, origen.transform.position.z);
                        if (theta >= 0 && theta < 60)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.right, 60);
                        }
                        else if (theta >= 60 && theta < 120)
                        {
                        }
                        else if (theta >= 120 && theta < 180)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.left, 60);
                        }
                        else if (theta >= 180 && theta < 240)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.left, 120);
                        }
                        else if (theta >= 240 && theta < 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.right, 180);
                        }
                        else if (theta > 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.right, 120);
                        }
                    }
                    else if (y >= 135 && y < 225)
                    {
                        mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20);
                        origenPantalla = Camera.main.WorldToScreenPoint(origen.transform.position);
                        float dx = origenPantalla.x - mousePos.x;
                        float dy = origenPantalla.y - mousePos.y;
                        Debug.Log(dx + ", Y:" + dy);
                        float theta = Mathf.Atan2(dy, dx) - Mathf.Atan2(0, -1);

                        theta *= 360 / (2 * Mathf.PI);
                        if (theta < 0f) theta += 360f;
                        Debug.Log("Angulo" + theta);


                        go.GetComponent<Transform>().position = new Vector3(origen.transform.position.x, origen.transform.position.y + 2.25f, origen.transform.position.z);
                        if (theta >= 0 && theta < 60)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.down, 90);
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.forward, 60);
                        }
                        else if (theta >= 60 && theta < 120)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.down, 90);                            
                        }
                        else if (theta >= 120 && theta < 180)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.down, 90);
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.back, 60);
                        }
                        else if (theta >= 180 && theta < 240)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.up, 90);
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.back, 120);
                        }
                        else if (theta >= 240 && theta < 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.up, 90);
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.forward, 180);
                        }
                        else if (theta > 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.down, 90);
                            go.GetComponent<Transform>().RotateAround(origen.transform.position, Vector3.forward, 120);
                        }


                    }
                    
                    // This line is reached only when an anchor exists, so every link added here
                    // has been instantiated and placed.
                    uniones.Add(go);
                }
                else
                {
                    consola.text = "Seleccione un átomo";
                }
                break;
            case 6:
                unsetBotones();
                consola.text = "Seleccione un átomo, presione el botón de crear enlace y haga click en el lugar donde desee que se cree el enlace (Solo se creará en ángulos de 60 grados)";
                GameObject origenDoble = getSeleccionado();
                if (origenDoble != null)
                {
                    // Raises flag 5, the same slot that a single link uses.
                    controlCreacion[5] = 1;
                    plantilla = Resources.Load("union") as GameObject;
                    go = Instantiate(plantilla);
                    // Builds the double link from two cylinders of the "union" prefab. They are
                    // never parented, so each one is moved on its own and both end up in uniones.
                    GameObject go2 = Instantiate(plantilla);

                    go.GetComponent<Renderer>().material.color = Color.white;
                    go2.GetComponent<Renderer>().material.color = Color.white;
                    Vector3 mousePos;
                    Vector3 origenPantalla;

                    if (y >= 315 || y < 45)
                    {
                        mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20);
                        origenPantalla = Camera.main.WorldToScreenPoint(origenDoble.transform.position);
                        float dx = origenPantalla.x - mousePos.x;
                        float dy = origenPantalla.y - mousePos.y;
                        Debug.Log(dx + ", Y:" + dy);
                        float theta = Mathf.Atan2(dy, dx) - Mathf.Atan2(0, -1);

                        theta *= 360 / (2 * Mathf.PI);
                        if (theta < 0f) theta += 360f;
                        Debug.Log("Angulo" + theta);

                        // Places the cylinders 0.35 to either side of the anchor in world x and
                        // 2.15 above it. Every later RotateAround pivots both about the anchor, so
                        // the pair swings together and keeps its spacing.
                        go.GetComponent<Transform>().position = new Vector3(origenDoble.transform.position.x-0.35f, origenDoble.transform.position.y + 2.15f, origenDoble.transform.position.z);
                        go2.GetComponent<Transform>().position = new Vector3(origenDoble.transform.position.x + 0.35f, origenDoble.transform.position.y + 2.15f, origenDoble.transform.position.z);

                        // Every double link is shortened by 0.3 in local y here, and each tilted
                        // sector below takes another 0.3 while the upright sector keeps only this
                        // first cut. With a prefab y scale of 1, an upright pair ends at 0.7 and a
                        // tilted pair at 0.4.
                        go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        go2.GetComponent<Transform>().localScale -= new Vector3(0f,0.3f, 0f);
                        // The front quadrant uses the same tilts as the single link's front block
                        // (Vector3.back for right-hand sectors, Vector3.forward for left-hand
                        // ones), but without the 90-degree vertical turns.
                        if (theta >= 0 && theta < 60)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.back, 60);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.back, 60);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta >= 60 && theta < 120)
                        {
                        }
                        else if (theta >= 120 && theta < 180)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.forward, 60);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.forward, 60);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta >= 180 && theta < 240)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.forward, 120);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.forward, 120);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta >= 240 && theta < 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.back, 180);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.back, 180);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta > 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.back, 120);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.back, 120);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }

                    }
                    else if (y >= 45 && y < 135)
                    {
                        mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20);
                        origenPantalla = Camera.main.WorldToScreenPoint(origenDoble.transform.position);
                        float dx = origenPantalla.x - mousePos.x;
                        float dy = origenPantalla.y - mousePos.y;
                        Debug.Log(dx + ", Y:" + dy);
                        float theta = Mathf.Atan2(dy, dx) - Mathf.Atan2(0, -1);

                        theta *= 360 / (2 * Mathf.PI);
                        if (theta < 0f) theta += 360f;
                        Debug.Log("Angulo" + theta);


                        go.GetComponent<Transform>().position = new Vector3(origenDoble.transform.position.x - 0.35f, origenDoble.transform.position.y + 2.15f, origenDoble.transform.position.z);
                        go2.GetComponent<Transform>().position = new Vector3(origenDoble.transform.position.x + 0.35f, origenDoble.transform.position.y + 2.15f, origenDoble.transform.position.z);

                        go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        if (theta >= 0 && theta < 60)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.left, 60);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.left, 60);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta >= 60 && theta < 120)
                        {
                        }
                        else if (theta >= 120 && theta < 180)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.right, 60);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.right, 60);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta >= 180 && theta < 240)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.right, 120);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.right, 120);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta >= 240 && theta < 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.left, 180);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.left, 180);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta > 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.left, 120);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.left, 120);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                    }
                    else if (y >= 225 && y < 315)
                    {
                        mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20);
                        origenPantalla = Camera.main.WorldToScreenPoint(origenDoble.transform.position);
                        float dx = origenPantalla.x - mousePos.x;
                        float dy = origenPantalla.y - mousePos.y;
                        Debug.Log(dx + ", Y:" + dy);
                        float theta = Mathf.Atan2(dy, dx) - Mathf.Atan2(0, -1);

                        theta *= 360 / (2 * Mathf.PI);
                        if (theta < 0f) theta += 360f;
                        Debug.Log("Angulo" + theta);


                        go.GetComponent<Transform>().position = new Vector3(origenDoble.transform.position.x - 0.35f, origenDoble.transform.position.y + 2.15f, origenDoble.transform.position.z);
                        go2.GetComponent<Transform>().position = new Vector3(origenDoble.transform.position.x + 0.35f, origenDoble.transform.position.y + 2.15f, origenDoble.transform.position.z);

                        go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        if (theta >= 0 && theta < 60)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.right, 60);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.right, 60);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta >= 60 && theta < 120)
                        {
                        }
                        else if (theta >= 120 && theta < 180)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.left, 60);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.left, 60);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta >= 180 && theta < 240)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.left, 120);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.left, 120);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta >= 240 && theta < 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.right, 180);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.right, 180);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta > 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.right, 120);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.right, 120);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                    }  
                    else if (y >= 135 && y < 225)
                    {
                        mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 20);
                        origenPantalla = Camera.main.WorldToScreenPoint(origenDoble.transform.position);
                        float dx = origenPantalla.x - mousePos.x;
                        float dy = origenPantalla.y - mousePos.y;
                        Debug.Log(dx + ", Y:" + dy);
                        float theta = Mathf.Atan2(dy, dx) - Mathf.Atan2(0, -1);

                        theta *= 360 / (2 * Mathf.PI);
                        if (theta < 0f) theta += 360f;
                        Debug.Log("Angulo" + theta);


                        go.GetComponent<Transform>().position = new Vector3(origenDoble.transform.position.x - 0.35f, origenDoble.transform.position.y + 2.15f, origenDoble.transform.position.z);
                        go2.GetComponent<Transform>().position = new Vector3(origenDoble.transform.position.x + 0.35f, origenDoble.transform.position.y + 2.15f, origenDoble.transform.position.z);
                        go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        if (theta >= 0 && theta < 60)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.forward, 60);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.forward, 60);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);


                        }
                        else if (theta >= 60 && theta < 120)
                        {
                        }
                        else if (theta >= 120 && theta < 180)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.back, 60);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.back, 60);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta >= 180 && theta < 240)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.back, 120);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.back, 120);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta >= 240 && theta < 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.forward, 180);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.forward, 180);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                        else if (theta > 300)
                        {
                            go.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.forward, 120);
                            go2.GetComponent<Transform>().RotateAround(origenDoble.transform.position, Vector3.forward, 120);

                            go.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                            go2.GetComponent<Transform>().localScale -= new Vector3(0f, 0.3f, 0f);
                        }
                    }
                    // Both halves go into uniones, so save stores them as two separate single
                    // links, and getSeleccionado, deletion and rotation handle each cylinder on
                    // its own.
                    uniones.Add(go);
                    uniones.Add(go2);
                }
                break;

        }
        
        // Runs for every nombre, so after any call all flags are 0 and estaPresionado is false.
        // The next object needs a new button press or shortcut.
        unsetBotones();
        estaPresionado = false;

    }

    /// <summary>
    /// Destroys only the object and leaves moleculas, uniones and dobles unchanged. A caller that
    /// needs the object gone from those lists must remove it there as well.
    /// </summary>
    public void destroyGameObject(GameObject obj)
    {
        Destroy(obj);
    }
    /// <summary>
    /// Removes the selected object from whichever list holds it, destroys it and reports what kind
    /// it was. The lists are checked in the order atoms, single links, double links. When nothing
    /// is selected, getSeleccionado returns null, no list contains it, and the last branch runs
    /// with null.
    /// </summary>
    public void destroyGameObjectSelected()
    {
        GameObject seleccionado = getSeleccionado();
        if (moleculas.Contains(seleccionado))
        {
            consola.text = "molécula eliminada";
            // The list entry has to be removed as well as the object. Otherwise getSeleccionado,
            // deseleccionar and save would later reach a destroyed object through the list.
            moleculas.Remove(seleccionado);            
            Destroy(seleccionado);
        }
        else if (uniones.Contains(seleccionado))
        {
            consola.text = "enlace simple eliminado";
            uniones.Remove(seleccionado);
            Destroy(seleccionado);
        }
        else if (dobles.Contains(seleccionado))
        {
            dobles.Remove(seleccionado);
            consola.text = "enlace doble eliminado";
            Destroy(seleccionado);
        }
        else
        {
            Destroy(seleccionado);
        }
    }

    /// <summary>
    /// Clears the selection flag on every tracked object and puts the "Standard" shader back on its
    /// renderer. Shader.Find is called once for every renderer it resets, and it returns null if no
    /// shader by that name is available.
    /// </summary>
    public static void deseleccionar()
    {
        for(int i=0; i < moleculas.Count; i++)
        {
            GameObject auxiliar = moleculas[i];
            auxiliar.GetComponent<Renderer>().material.shader = Shader.Find("Standard");
            auxiliar.GetComponent<ControlEsfera>().seleccionada = false;

        }
        for (int i = 0; i < uniones.Count; i++)
        {
            GameObject auxiliar = uniones[i];
            auxiliar.GetComponent<Renderer>().material.shader = Shader.Find("Standard");
            auxiliar.GetComponent<ControlCilindro>().seleccionada = false;

        }
        for (int i = 0; i < dobles.Count; i++)
        {
            GameObject auxiliar = dobles[i];
            // For double links, the shader is reset through t1 and t2 rather than on the object's
            // own renderer.
            auxiliar.GetComponent<ControlDoble>().t1.GetComponent<Renderer>().material.shader = Shader.Find("Standard");
            auxiliar.GetComponent<ControlDoble>().t2.GetComponent<Renderer>().material.shader = Shader.Find("Standard");
            auxiliar.GetComponent<ControlDoble>().seleccionada = false;

        }
    }

    /// <summary>
    /// Rotates the selected link one step to the left by calling its own control component:
    /// ControlCilindro for entries in uniones and ControlDoble for entries in dobles. A selected
    /// atom, or no selection at all, reaches the last branch, which only reports that no rotation
    /// was made.
    /// </summary>
    public void controlRotarUnion()
    {
        GameObject auxiliar = getSeleccionado();
        if (uniones.Contains(auxiliar))
        {
            consola.text = "enlace rotado a la izquierda";
            auxiliar.GetComponent<ControlCilindro>().modificaRotacion();
        }
        else if (dobles.Contains(auxiliar))
        {
            consola.text = "enlace doble rotado a la izquierda";
            auxiliar.GetComponent<ControlDoble>().modificaRotacion();
        }
        else
        {
            consola.text = "no se pudo efectuar rotación";

        }
    }

    /// <summary>
    /// Mirrors controlRotarUnion, calling modificaRotacionder on the same components and reporting
    /// a rotation to the right.
    /// </summary>
    public void controlRotarUnionder()
    {
        GameObject auxiliar = getSeleccionado();
        if (uniones.Contains(auxiliar))
        {
            consola.text = "enlace rotado a la derecha";
            auxiliar.GetComponent<ControlCilindro>().modificaRotacionder();
        }
        else if (dobles.Contains(auxiliar))
        {
            consola.text = "enlace doble rotado a la derecha";
            auxiliar.GetComponent<ControlDoble>().modificaRotacionder();
        }
        else
        {
            consola.text = "no se pudo efectuar rotación";

        }
    }

    /// <summary>
    /// Sets every creation flag to zero. It is called at the start of each botonPresionado case and
    /// repeatedly in createGameObject, and it throws if called before Start allocates
    /// controlCreacion.
    /// </summary>
    public static void unsetBotones()
    {
        for (int i = 0; i < controlCreacion.Length; i++)
        {
            controlCreacion[i] = 0;
        }
    }

    /// <summary>
    /// Asks for a path with StandaloneFileBrowser's save dialog, starting in persistentDataPath
    /// with an "ami" filter, then copies the scene into a Molecula and writes it with
    /// BinaryFormatter. Atoms store their world position and material RGBA. Single links store
    /// position, world Euler angles and local scale. Double links store only their first child's
    /// position and Euler angles. The lists are parallel: index i in each list describes the same
    /// object, and load relies on that.
    /// </summary>
    public void save()
    {

        var extensions = new[]
        {
                new SFB.ExtensionFilter("Amino3D File", "ami" )
        };

        string ruta = SFB.StandaloneFileBrowser.SaveFilePanel("Guardar Molecula", Application.persistentDataPath, "MySaveFile", extensions);
        // An empty or null path means no file was chosen, and returning here leaves the disk
        // untouched.
        if (string.IsNullOrEmpty(ruta))
        {
            return;
        }
        // The list fields receive Add calls right away, so Molecula must create them when it is
        // constructed.
        Molecula data = new Molecula();//crear nuevo script que maneja data
        foreach (GameObject x in moleculas)
        {
            // Stores the world position, which load writes back through transform.position.
            data.molPos.Add(new SerializableVector3(x.transform.position.x, x.transform.position.y, x.transform.position.z));
            data.molColor.Add(new SerializableColor(x.GetComponent<Renderer>().material.color.r, x.GetComponent<Renderer>().material.color.g, x.GetComponent<Renderer>().material.color.b, x.GetComponent<Renderer>().material.color.a));
        }

        foreach (GameObject x in uniones)
        {
            data.linkPos.Add(new SerializableVector3(x.transform.position.x, x.transform.position.y, x.transform.position.z));
            // eulerAngles are world-space values in the range 0 to 360, and load reapplies them
            // with Transform.Rotate.
            data.linkX.Add(x.transform.eulerAngles.x);
            data.linkY.Add(x.transform.eulerAngles.y);
            data.linkZ.Add(x.transform.eulerAngles.z);
            // Stores localScale so that the shortened halves of double links and the tilted
            // cylinders keep their length when loaded.
            data.linkScale.Add(new SerializableVector3(x.transform.localScale.x, x.transform.localScale.y, x.transform.localScale.z));
        }

        foreach (GameObject x in dobles)
        {
            // Only child 0 of each double link is recorded. load rebuilds the whole "Doble" prefab
            // at that child's position and rotation.
            data.linkPosDouble.Add(new SerializableVector3(x.GetComponent<Transform>().GetChild(0).position.x, x.GetComponent<Transform>().GetChild(0).position.y, x.GetComponent<Transform>().GetChild(0).position.z));
            data.linkXDouble.Add(x.GetComponent<Transform>().GetChild(0).eulerAngles.x);
            data.linkYDouble.Add(x.GetComponent<Transform>().GetChild(0).eulerAngles.y);
            data.linkZDouble.Add(x.GetComponent<Transform>().GetChild(0).eulerAngles.z);
            Debug.Log(x.GetComponent<Transform>().GetChild(0).position.x);
            Debug.Log(x.GetComponent<Transform>().GetChild(0).position.y);
            Debug.Log(x.GetComponent<Transform>().GetChild(0).position.z);

        }


        BinaryFormatter writ = new BinaryFormatter();
        // File.Create replaces any existing file at this path with an empty one before writing.
        FileStream file = File.Create(ruta);
        writ.Serialize(file, data);
        file.Close();
    }

    /// <summary>
    /// Lets the user pick one file, deserializes a Molecula through the TiposMolecula binder, then
    /// empties the scene and rebuilds atoms, single links and double links from the saved lists.
    /// Deserialization runs before anything is destroyed, so a file that fails to read throws
    /// before the current scene is touched. If no file is chosen, nothing changes.
    /// </summary>
    public void load()
    {
        var extensions = new[]
        {
                new SFB.ExtensionFilter("Amino3D File", "ami" )
        };

        string[] ruta = SFB.StandaloneFileBrowser.OpenFilePanel("Abrir Molecula", Application.persistentDataPath, extensions, false);
        // An empty array means no file was chosen. Multiselect is false, so only ruta[0] is used.
        if (ruta.Length > 0)
        {
            BinaryFormatter read = new BinaryFormatter();
            // The binder assigned here decides which types the stream's stored type names map to
            // during Deserialize.
            read.Binder = new TiposMolecula();
            Debug.Log("Si existe file");
            using FileStream file = File.Open(ruta[0], FileMode.Open);
            Molecula datos = (Molecula)read.Deserialize(file);
            file.Close();

            // Walks each list backwards so that RemoveAt never shifts an index that has not been
            // visited yet. Each object is taken out of its list before Destroy is called.
            for (int i = moleculas.Count - 1; i >= 0; i--)
            {
                GameObject quitar = moleculas[i];
                moleculas.RemoveAt(i);
                Destroy(quitar);
            }
            for (int i = uniones.Count - 1; i >= 0; i--)
            {
                GameObject quitar = uniones[i];
                uniones.RemoveAt(i);
                Destroy(quitar);
            }
            for (int i = dobles.Count - 1; i >= 0; i--)
            {
                GameObject quitar = dobles[i];
                dobles.RemoveAt(i);
                Destroy(quitar);
            }
            Debug.Log("Hasta aquí bien");

            // Rebuilds the atoms. molColor must have an entry for every molPos index, which save
            // guarantees by writing them in pairs.
            for (int i = 0; i < datos.molPos.Count; i++)
            {
                
                GameObject plantilla, go;
                plantilla = Resources.Load("molecula") as GameObject;
                go = Instantiate(plantilla);
                // Drops the saved alpha, because the three-argument Color constructor sets a to 1.
                go.GetComponent<Renderer>().material.color = new Color(datos.molColor[i].r, datos.molColor[i].g, datos.molColor[i].b);
                // tipo is recovered from the colour alone, so the order of the tests matters.
                // Traced with the creation colours: red (1,0,0) passes the first test. Blue
                // (0,0,1) fails it and matches b 1 with g 0. Black (0,0,0) falls through to r 0
                // with g 0. Unity's yellow, about (1, 0.92, 0.016), matches r 1 with b not 1.
                // White (1,1,1) fails all four tests and becomes hydrogen.
                if (datos.molColor[i].r == 1 && datos.molColor[i].g == 0)
                    go.GetComponent<ControlEsfera>().tipo = "oxigeno";
                else if (datos.molColor[i].b == 1 && datos.molColor[i].g == 0)
                    go.GetComponent<ControlEsfera>().tipo = "nitrogeno";
                else if (datos.molColor[i].r == 0 && datos.molColor[i].g == 0)
                    go.GetComponent<ControlEsfera>().tipo = "carbono";
                else if (datos.molColor[i].r == 1 && datos.molColor[i].b != 1)
                    go.GetComponent<ControlEsfera>().tipo = "azufre";
                else
                {
                    go.GetComponent<ControlEsfera>().tipo = "hidrogeno";
                    // Applies the same 0.9 shrink as creation does, to a fresh prefab instance.
                    go.GetComponent<Transform>().localScale -= new Vector3(0.9f, 0.9f, 0.9f);
                }
                go.GetComponent<Transform>().position = new Vector3(datos.molPos[i].x, datos.molPos[i].y, datos.molPos[i].z);
                moleculas.Add(go);
                Debug.Log("Ha recorrido una vez más");
            }
            for (int i = 0; i < datos.linkPos.Count; i++)
            {

                GameObject plantilla, go;
                plantilla = Resources.Load("union") as GameObject;
                go = Instantiate(plantilla);
                go.GetComponent<Renderer>().material.color = Color.white;
                go.GetComponent<Transform>().position = new Vector3(datos.linkPos[i].x, datos.linkPos[i].y, datos.linkPos[i].z);
                // Rotate composes the saved Euler angles with the prefab's starting rotation. The
                // saved orientation is therefore reproduced when that starting rotation is the
                // identity.
                go.transform.Rotate(datos.linkX[i], datos.linkY[i], datos.linkZ[i]);
                // When linkScale is null, the prefab's own scale is kept. When it is present, it
                // needs an entry for every index of linkPos.
                if (datos.linkScale != null)
                    go.GetComponent<Transform>().localScale = new Vector3(datos.linkScale[i].x, datos.linkScale[i].y, datos.linkScale[i].z);

                uniones.Add(go);
            }
            for (int i = 0; i < datos.linkPosDouble.Count; i++)
            {

                GameObject plantilla, go;
                // Each double link comes back as a single "Doble" prefab, not as the two "union"
                // cylinders that createGameObject makes, and it goes into dobles rather than
                // uniones.
                plantilla = Resources.Load("Doble") as GameObject;
                go = Instantiate(plantilla);
                go.GetComponent<Transform>().position = new Vector3(datos.linkPosDouble[i].x, datos.linkPosDouble[i].y, datos.linkPosDouble[i].z);
                go.transform.Rotate(datos.linkXDouble[i], datos.linkYDouble[i], datos.linkZDouble[i]);

                dobles.Add(go);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Ctrl+G saves. GetKeyDown is true only on the frame the letter goes down, so holding the
        // keys opens a single dialog.
        if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) == true)
        {
          
            if (Input.GetKeyDown(KeyCode.G)) //Guardar Molecula
            {
                save();
            }
        }

        if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) == true)
        {

            // Ctrl+A loads a file, also only on the frame A goes down.
            if (Input.GetKeyDown(KeyCode.A))  //Abrir Molecula
            {
                load();
            }
        }

        //Eliminar Objeto Seleccionado
        if (Input.GetKey(KeyCode.Delete))
        {
            destroyGameObjectSelected();
        }

        // Ctrl together with S, C, O, N, H, L or D arms the matching creation mode. GetKey keeps
        // firing while the keys are held, so botonPresionado runs on every frame. Because
        // estaPresionado stays true, each repeat clears and sets the same single flag again and
        // rewrites the same prompt.
        if (Input.GetKey(KeyCode.S))
        {
            if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) == true)
            {
                botonPresionado("azufre");                
            }
        }
        if (Input.GetKey(KeyCode.C))
        {
            if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) == true)
            {
                botonPresionado("carbono");
            }
        }
        if (Input.GetKey(KeyCode.O))
        {
            if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) == true)
            {
                botonPresionado("oxigeno");
            }
        }
        if (Input.GetKey(KeyCode.N))
        {
            if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) == true)
            {
                botonPresionado("nitrogeno");
            }
        }
        if (Input.GetKey(KeyCode.H))
        {
            if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) == true)
            {
                botonPresionado("hidrogeno");
            }
        }
        if (Input.GetKey(KeyCode.L))
        {
            if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) == true)
            {
                botonPresionado("enlace");
            }
        }
        if (Input.GetKey(KeyCode.D))
        {
            if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) == true)
            {
                botonPresionado("doble");
            }
        }
    }
}

using UnityEngine;


/*
 * Script que contiene el código para permitir la selección de una molécula
 * o el lugar para añadir uan molécula
 */
public class ControlDoble : MonoBehaviour {
    //variables para guardar la transformación de cada cilindro que la compone
    public Transform t1,t2;
    //variable para guardar la posición de la molécula
	public Vector3 screenPoint;
    //variables para guardar el movimiento de la molécula la cual permite ser desplazada
	//por el espacio virtual
	public Vector3 offset,offset2;
    //indica si la molécula está seleccionada
    public bool seleccionada;
    //indica si la molécula está bloqueada
    public int opcion;
    //variables que se usan para almacenar las posiciiones del ratón cuando se realza
    //un click sobre ella
	public Vector3 _mouseReference,_mouseOffset;

	//variable para habilitar que al hacer click la molécula se mueva por el espacio
    public float _sensitivity;
    //almacena la posición actual del ratón de la pantalla
	public Vector3 _rotation;
    //variable para almacenar el tipo de estructura que es
    public string tipo;
    //constructor
	void Start () {
        //Obtiene las transformaciones de cada cilindro que componen la estructura
        t1 = gameObject.transform.GetChild(0);
        // Needs at least two children; the first two are taken as the two cylinders of the bond.
        t2 = gameObject.transform.GetChild(1);
        opcion = 1;
        _sensitivity = .4f;
        _rotation = Vector3.zero;
	}
	void Update () {

	}
    //método que detecta si se ha realizado un click sobre ella
	public void presionada() {
        //cuando recibe el evento guarda la posición del ratón en ese momento
		_mouseReference = Input.mousePosition;
        //se almacena en una variable del script
		screenPoint = Camera.main.WorldToScreenPoint(t1.position);
        //se guarda la posición de la molécula desplazada en la pantalla
		offset = t1.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z)); 
		// Both cylinders use the depth of the first one, so they move in the same camera plane and
		// keep their spacing on screen.
		offset2 =  t2.position - Camera.main.ScreenToWorldPoint(
			new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        //se desesecciona el resto de objetos de la escena
		ControlGeneral.deseleccionar ();
        //se selecciona este objeto
		this.seleccionada = true;
		// Unlike the other pieces this has no OnMouseDown, so selection only happens when
		// presionada is called from outside.
		Debug.Log ("seleccionada");
        //se informa por la consola de la seleccion de esta molécula
		ControlGeneral.consola.text = "enlace doble seleccionada";
    }
    //método que controla el desplazamiento de la molécula por la escena
	public void elige () {
        //se modifica la ubicaición de la molécula con el ratón
		this.modificaUbicacion ();
    }
    //Métodos que permiten la rotación de la molécula por los ejes x e y
	public void modificaRotacion(){
		//se realiza la rotación
		t1.transform.Rotate (0, 0, 15f);
		// Both cylinders turn by the same 15 degrees about their own local axes, not about a
		// common centre, so their positions do not change.
		t2.transform.Rotate (0, 0, 15f);
	}

	public void modificaRotacionder(){
		//se realiza la rotación
		t1.transform.Rotate (0, 0, -15f);
		// Mirrors modificaRotacion with -15 degrees, so one call of each returns both cylinders to
		// their earlier orientation.
		t2.transform.Rotate (0, 0, -15f);
	}
	public void modificaRotacionup(){
		// Tilts both cylinders 15 degrees about their local x axis.
		t1.transform.Rotate (-15f,0, 0);
		t2.transform.Rotate (-15f, 0, 0);
	}
    //método para modifcar la ubicaición de la molécula con el ratón
	public void modificaUbicacion(){
        //se modifica la posición de la molécula
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        //se obtiene las coordenadas de la molécula
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		Vector3 curPositionr = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPositionr2 = Camera.main.ScreenToWorldPoint(curPositionr) + offset2;
        //se modifica la posición de la molécula
		t1.position = curPosition;
		// Each cylinder gets its own grab offset, so both follow the cursor by the same amount and
		// the bond keeps its shape.
		t2.position = curPositionr2;
	
	}
}

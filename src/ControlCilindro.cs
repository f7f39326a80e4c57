using UnityEngine;
/*
 * script para controlar los eventos relacionados con la estructura que se muestra como enlace sencillo
 */
public class ControlCilindro : MonoBehaviour {
    //variable para almacenar la posición de la pantalla
	private Vector3 screenPoint;
    //variable para almacenar el deesplazamiento
	private Vector3 offset;
    //variables para detectar colisiones con ella o trabajar con físicas
    CapsuleCollider spc;                       
    //indica si la molécula está seleccionada
	public bool seleccionada;
    //indica si la molécuka está bloqueada
	public int opcion;
   //se simula las pulsaciones del ratón
	Vector3 _mouseReference,_mouseOffset;
    //sensibilidad al hacer click
	float _sensitivity;

    //constructor
	void Start () {
        //associo la capsula al componente que contiene las colisiones
		spc = this.transform.GetComponent<CapsuleCollider>();
        // The rigidbody is made gravity-free and kinematic so the bond stays where it is dragged
        // and physics never moves it.
        spc.attachedRigidbody.useGravity = false;
        opcion = 1;
		_sensitivity = .4f;
		spc.attachedRigidbody.isKinematic=true;

	}
	void Update () {

	}
    //gestiona los eventos cuando se pulsa sobre ella
	void OnMouseDown() {
		_mouseReference = Input.mousePosition;
		// Keeps the depth of the piece on screen, so dragging moves it in a plane at a fixed
		// distance from the camera.
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// The grab offset stops the piece snapping its centre under the cursor when the drag
		// starts.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		// Clears every other selection first, so only one piece is selected after the click.
		ControlGeneral.deseleccionar ();
		this.seleccionada = true;

		ControlGeneral.consola.text = "enlace simple seleccionada";
    }
    //método para mover la molécula por las coordenadas del espacio virtual
	void OnMouseDrag() {
		this.modificaUbicacion ();


    }

	public void modificaRotacion(){
		// Each call turns the bond 15 degrees about its own local z axis; 24 calls make a full
		// turn.
		this.gameObject.transform.Rotate (0, 0, 15f);
	}

	public void modificaRotacionder(){
		this.gameObject.transform.Rotate (0, 0, -15f);
	}
	void modificaUbicacion(){
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;

    
	}
}

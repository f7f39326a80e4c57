using UnityEngine;
/*
 * Script para controlar las interacciones de las moléculas que se muestran como estructura
 * de simple enlace
 */
public class ControlEsfera : MonoBehaviour {
    //guarda la posición de la molécula en pantalla
	private Vector3 screenPoint;
    //para guardar la posición de la molécula en el espacio virtual
	private Vector3 offset;
	//para detectar eventos o efectos físicos
	public SphereCollider spc;
	//para detectar si la molécula está seleccionada
	public bool seleccionada;
	//para especificar que tipo de estructura es
	public string tipo;
    //constructor
	void Start () {
		//se asocia el spherecolider al componente del script
		seleccionada = false;
        // Needs a SphereCollider with an attached Rigidbody; without one attachedRigidbody is null
        // and Start throws.
        spc = this.transform.GetComponent<SphereCollider>();
        spc.attachedRigidbody.useGravity = false;
        // Kinematic so collisions never push the atom; it only moves when dragged.
        spc.attachedRigidbody.isKinematic=true;
    }
	void Update () {

	}
    //método que controla lo que sucede cuando se ha realizadode un click sobre ella
	void OnMouseDown() {
        //se almacena la posición de la molécula en una variable
		screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        //se lmacena el desplazamiento en una variable, que permite poder mover
        //la molécula por el espacio
		offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        //se deseleccionas el resto de objetos
		ControlGeneral.deseleccionar ();

		// Set after deseleccionar, so clearing the others cannot also clear this one.
		this.seleccionada = true;

		ControlGeneral.consola.text = "molécula seleccionada";
    }
    //método que permite mover la molécula por el espacio virtual
	void OnMouseDrag() {
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		// Projects the cursor at the depth saved on click, so the atom keeps its distance from the
		// camera while dragged.
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
    }
}

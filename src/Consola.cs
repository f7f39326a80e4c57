using UnityEngine;
using UnityEngine.UI;
/*
 * Script para gestionar los mensajes que se muestran en la consola de la aplicación de realidad
 * aumentada
 */
public class Consola : MonoBehaviour {
    //variable para identificar a la consola
	public Text m_MyText;
    //constructor
	void Start () {
		// Needs a scene object named "Consola" with a Text component, or GetComponent runs on null
		// and Start throws.
		m_MyText = GameObject.Find ("Consola").GetComponent<Text> ();
	}

    //método principal
	void Update () {
	}

}

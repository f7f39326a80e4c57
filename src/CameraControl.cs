/*
 * Orbits this object around the world origin in fixed 90-degree steps through the public go
 * methods, or continuously while arrow keys are held, zooms the main camera by changing its field
 * of view with the scroll wheel, and on a left click asks ControlGeneral to create an object for
 * each flagged slot.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    
    /// <summary>
    /// Degrees per second; at 60 frames per second each held arrow turns about 0.67 degrees a
    /// frame.
    /// </summary>
    const int speed = 40;
    const float minFov = 15f;
    const float maxFov = 150f;
    const float sensitivity = 10f;

    // Use this for initialization
    public void Start()
    {

    }

    public void goRight()
    {
        // Rotating around the origin keeps the distance to the origin unchanged.
        transform.RotateAround(Vector3.zero, Vector3.up, 90f);
    }

    public void goLeft()
    {
        transform.RotateAround(Vector3.zero, Vector3.down, 90f);
    }

    public void goDown()
    {
        transform.RotateAround(Vector3.zero, Vector3.right, 90f);
    }

    public void goUp()
    {
        transform.RotateAround(Vector3.zero, Vector3.left, 90f);
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey(KeyCode.RightArrow))
        {
            // The right arrow turns about Vector3.down, the opposite sense to goRight.
            transform.RotateAround(Vector3.zero, Vector3.down, speed * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.RotateAround(Vector3.zero, Vector3.up, speed * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            transform.RotateAround(Vector3.zero, Vector3.left, speed * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.RotateAround(Vector3.zero, Vector3.right, speed * Time.deltaTime);
        }

        float fov = Camera.main.fieldOfView;
        // A scroll of 0.1 narrows the view by 1 degree, which zooms in.
        fov -= Input.GetAxis("Mouse ScrollWheel") * sensitivity;
        fov = Mathf.Clamp(fov, minFov, maxFov);
        Camera.main.fieldOfView = fov;

        if (Input.GetMouseButtonDown(0))
        {
            // Each slot whose flag is 1 creates an object, so one click can create several.
            for (int i = 0; i < ControlGeneral.controlCreacion.Length; i++)
            {
                if (ControlGeneral.controlCreacion[i] == 1)
                {
                    Debug.Log(Input.mousePosition);
                    ControlGeneral.createGameObject(i);
                }
            }
        
            
        }
    }
}

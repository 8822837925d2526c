/*
 * Spins the object steadily around the world vertical axis each frame, and adds extra rotation
 * from horizontal mouse movement while the mouse drags over it.
 */
using UnityEngine;

public class TouchRotateScript : MonoBehaviour {

    float pointerY;
    private float f_lastX;
    float f_steps;
    float f_difX = 0.5f;
    int i_direction = 1;

    // Use this for initialization
    void Start () {
        pointerY = Input.GetAxis("Mouse Y");
    }

	// Update is called once per frame
	void Update () {
        // Scaling by deltaTime keeps the spin at 2 degrees per second whatever the frame rate.
        gameObject.transform.Rotate(Vector3.down * Time.deltaTime * 2, Space.World);
	}

    void OnMouseDrag()
    {
        float f_speedX = 0.1f;
        float rotX = Input.GetAxis("Mouse X") * f_speedX;
        transform.RotateAround(Vector3.down, rotX);
    }
}

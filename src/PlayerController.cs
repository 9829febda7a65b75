/*
 * Moves this object with the WASD or arrow keys and turns it with the mouse each frame. Each
 * letter key and its arrow key give the same translation, so holding A and LeftArrow together
 * doubles the speed, while opposite keys cancel out. Translation uses the local axes from the
 * previous frame's rotation. The Rigidbody's rotation is frozen so that only the mouse sets the
 * facing.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float velocidadMovimiento = 10f;
    public float velocidadRotacion = 3f;

    private float rotX;
    private float rotY;
    private Vector3 respawnPoint;
    private float maxXRotation = 90f;
    private Rigidbody rb;

     void Start()
    {
        rb = GetComponent<Rigidbody>();
     
        rb.freezeRotation = true;
    }


    private void Update()
    {
        if (Input.GetKey(KeyCode.A))
        {
            // A moves along local +X, D along −X, W along −Z and S along +Z. At 10 units per
            // second and a 0.02 s frame, each step is 0.2 units.
            transform.Translate(Vector3.right * velocidadMovimiento * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(Vector3.left * velocidadMovimiento * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.W))
        {
            transform.Translate(Vector3.back * velocidadMovimiento * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.Translate(Vector3.forward * velocidadMovimiento * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Translate(Vector3.right * velocidadMovimiento * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.Translate(Vector3.left * velocidadMovimiento * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            transform.Translate(Vector3.back * velocidadMovimiento * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.Translate(Vector3.forward * velocidadMovimiento * Time.deltaTime);
        }

        float mouseX = Input.GetAxis("Mouse X") * velocidadRotacion;
        float mouseY = Input.GetAxis("Mouse Y") * velocidadRotacion;

        rotX -= mouseY;
        rotX = Mathf.Clamp(rotX, -maxXRotation, maxXRotation);

        rotY += mouseX;

        Quaternion targetRotation = Quaternion.Euler(rotX, rotY, 0f);

        transform.rotation = targetRotation;
    }

}

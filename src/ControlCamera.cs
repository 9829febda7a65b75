/*
 * Turns this object from mouse input each frame. Pitch builds up against vertical mouse movement
 * and is clamped to ±90 degrees, yaw builds up without limit, and roll stays zero.
 */
using UnityEngine;

public class ControlCamera : MonoBehaviour
{
    public float velocidadRotacion = 3f;

    private float rotX;
    private float rotY;

    private void Update()
    {
        float mouseX = Input.GetAxis("Mouse X") * velocidadRotacion;
        float mouseY = Input.GetAxis("Mouse Y") * velocidadRotacion;

        rotX -= mouseY;
        rotX = Mathf.Clamp(rotX, -90f, 90f);

        rotY += mouseX;

        Quaternion targetRotation = Quaternion.Euler(rotX, rotY, 0f);

        transform.rotation = targetRotation;
    }
}

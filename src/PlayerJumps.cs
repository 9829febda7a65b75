using UnityEngine;

public class PlayerJumps : MonoBehaviour
{
    public float jumpForce = 10f; // La fuerza de salto del jugador.
    public int maxJumps = 2; // El número máximo de saltos permitidos.

    private int jumpsRemaining; // El número de saltos restantes.
    private Rigidbody rb; // Referencia al componente Rigidbody del jugador.

    private void Start()
    {
        rb = GetComponent<Rigidbody>();

        jumpsRemaining = maxJumps;
    }

    private void Update()
    {
   
        if (Input.GetKeyDown(KeyCode.Space) && jumpsRemaining > 0)
        {
            rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
            jumpsRemaining--;
        }

        // Applies an extra 9.8 units per second of downward change while rising, making the climb
        // shorter than gravity alone.
        if (!Input.GetKeyDown(KeyCode.Space) && rb.velocity.y > 0)
        {
            rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y - (9.8f * Time.deltaTime), rb.velocity.z);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Any collision, walls included, restores all jumps.
        jumpsRemaining = maxJumps;
    }
}

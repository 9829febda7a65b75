/*
 * Moves this object's Rigidbody straight toward the assigned player at followSpeed units per
 * second. It pushes the Rigidbody away from other colliders that overlap a 0.1-unit sphere at its
 * position, and reloads the active scene on colliding with the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyController : MonoBehaviour
{
    public Transform player;
    public float followSpeed = 5f;

    private void Start()
    {
        if (player == null)
        {
            Debug.LogError("Player is not assigned!");
            return;
        }
    }

    private void Update()
    {
        if (player == null)
        {
            return;
        }

        Vector3 direction = player.position - transform.position;
        Vector3 movement = direction.normalized * followSpeed;

        // MovePosition gets the next position, so each frame's step is followSpeed times
        // deltaTime, for example 5 × 0.02 = 0.1 units.
        GetComponent<Rigidbody>().MovePosition(transform.position + movement * Time.deltaTime);

        Collider[] colliders = Physics.OverlapSphere(transform.position, 0.1f);
        if (colliders.Length > 0)
        {
            foreach (Collider col in colliders)
            {
                if (col.attachedRigidbody != GetComponent<Rigidbody>())
                {
                    Vector3 pushDirection = (transform.position - col.transform.position).normalized;
                    GetComponent<Rigidbody>().AddForce(pushDirection * 10f, ForceMode.Impulse);
                }
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == player.gameObject)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}

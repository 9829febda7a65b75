/*
 * Reloads the active scene by build index when anything with a PlayerController collides with this
 * object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrampCollision : MonoBehaviour
{
  
    private void OnCollisionEnter(Collision collision)
    {
 
        PlayerController player = collision.gameObject.GetComponent<PlayerController>();

        if (player != null)
        {

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}

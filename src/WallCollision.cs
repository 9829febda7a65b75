/*
 * Pushes a colliding Player or EnemyMele object out along the first contact normal and clears its
 * Rigidbody motion.
 */
using UnityEngine;

public class WallCollision : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        GameObject other = collision.gameObject;
        if (other.tag == "Player" || other.tag == "EnemyMele")
        {
            ContactPoint contactPoint = collision.contacts[0];
            // Separation is negative when overlapping, so −0.05 gives a push of 0.05 units.
            float distance = contactPoint.separation + 0.1f; 
            other.transform.position += contactPoint.normal * distance;
            other.GetComponent<Rigidbody>().velocity = Vector3.zero;
            other.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }
}

/*
 * Keeps a list of tagged checkpoints and, when something tagged EnemyMele or Tramp enters this
 * object's trigger, moves the Player to the checkpoint nearest the Player. Start fills the list
 * once, so checkpoints created later are never added. OnTriggerEnter asks FindClosestCheckpoint
 * for a point from that list. If the list is empty, the last chosen checkpoint is kept, and if
 * there is none the Player stays put.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckpointSystem : MonoBehaviour
{
    public LayerMask checkpointLayer;
    public LayerMask enemyMeleLayer;
    public LayerMask trampLayer;

    private List<Transform> checkpoints = new List<Transform>();
    private Transform currentCheckpoint;

    private void Start()
    {
        FindCheckpoints();
    }

    private void FindCheckpoints()
    {
        GameObject[] checkpointObjects = GameObject.FindGameObjectsWithTag("Checkpoint");
        foreach (GameObject checkpointObj in checkpointObjects)
        {
            Transform checkpointTransform = checkpointObj.transform;
            // A tagged object is kept only if some collider on checkpointLayer lies within 0.5
            // units of its position.
            if (Physics.CheckSphere(checkpointTransform.position, 0.5f, checkpointLayer))
            {
                checkpoints.Add(checkpointTransform);
            }
        }

        if (checkpoints.Count > 0)
        {
            // Until the first hit, the current checkpoint is the first one kept, in the order
            // FindGameObjectsWithTag returned them.
            currentCheckpoint = checkpoints[0];
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("EnemyMele") || other.gameObject.CompareTag("Tramp"))
        {
            // The closest checkpoint is picked from where the Player was hit, then the Player is
            // moved onto it.
            Transform newCheckpoint = FindClosestCheckpoint();
            if (newCheckpoint != null)
            {
                currentCheckpoint = newCheckpoint;
            }

            if (currentCheckpoint != null)
            {
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                if (player != null)
                {
                    player.transform.position = currentCheckpoint.position;
                }
            }
        }
    }

    private Transform FindClosestCheckpoint()
    {
        Vector3 playerPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
        Transform closestCheckpoint = null;
        // Starting at infinity lets the first checkpoint always win the first comparison. Because
        // the test is strict, on a tie the earlier checkpoint in the list stays closest.
        float closestDistance = Mathf.Infinity;

        foreach (Transform checkpoint in checkpoints)
        {
            float distance = Vector3.Distance(playerPosition, checkpoint.position);

            if (distance < closestDistance)
            {
                closestCheckpoint = checkpoint;
                closestDistance = distance;
            }
        }

        return closestCheckpoint;
    }
}

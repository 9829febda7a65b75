/*
 * Tracks the current respawn point and moves the player there when a Tramp or EnemyMele object
 * enters this trigger.
 */
using UnityEngine;

public class RespawnController : MonoBehaviour
{
    [SerializeField] GameObject _player;
    [SerializeField] GameObject _tramp;
    [SerializeField] GameObject _enemyMele;
    [SerializeField] GameObject _initialRespawn;
    [SerializeField] GameObject _finalRespawn;


    GameObject _currentRespawn;
    // Start is called before the first frame update
    void Start()
    {
        _currentRespawn = _initialRespawn;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // The test compares this object's z, not the Player's, so the final respawn is chosen
            // once this object lies past the current point.
            if (transform.position.z > _currentRespawn.transform.position.z)
            {
                _currentRespawn = _finalRespawn;
            }
        }
        else if (other.tag == "Tramp" || other.tag == "EnemyMele")
        {
            _player.transform.position = _currentRespawn.transform.position;
        }
    }
}

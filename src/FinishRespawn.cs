/*
 * Records the Player's position in Start and puts the Player back there whenever an object tagged
 * Player enters this trigger.
 */
using UnityEngine;

public class FinishRespawn : MonoBehaviour
{
    GameObject _player;
    Vector3 _initialPosition;
    // Start is called before the first frame update
    void Start()
    {
        _player = GameObject.FindWithTag("Player");        
        _initialPosition = _player.transform.position;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            _player.transform.position = _initialPosition;
        }
    }
}

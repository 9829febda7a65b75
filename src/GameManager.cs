/*
 * Pauses time when this object collides with something tagged finish. On the R key it restores
 * normal time, clears its flags and moves this object back to the position it had in Start.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private bool gamePaused;
    private bool gameFinished;
    private Vector3 initialPosition;
    private Vector3 respawnPosition;
    private bool waitForRKey;

    void Start()
    {
        initialPosition = transform.position;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            RestartGame();
        }
        else if (gameFinished && Input.GetKeyDown(KeyCode.R))
        {
            ResetPlayerPosition();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("finish"))
        {
            PauseGame();
        }
    }

    private void PauseGame()
    {
        // A time scale of zero stops physics and deltaTime-based motion, but Update still runs, so
        // R is still read while paused.
        Time.timeScale = 0f;
        gamePaused = true;
        waitForRKey = true;
    }

    private void ResumeGame()
    {
        Time.timeScale = 1f;
        gamePaused = false;
        waitForRKey = false;
    }

    private void RestartGame()
    {
        Time.timeScale = 1f;
        gamePaused = false;
        gameFinished = false;

        ResetPlayerPosition();
    }

    private void ResetPlayerPosition()
    {
        transform.position = initialPosition;

        Time.timeScale = 1f;
        gamePaused = false;
        gameFinished = false;
        waitForRKey = false;
    }
}

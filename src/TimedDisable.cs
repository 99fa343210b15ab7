/*
 * Deactivates its GameObject after five seconds of playing-state time, counted again from zero on
 * each enable.
 */
using UnityEngine;

public class TimedDisable : MonoBehaviour
{
    float destroyTimer;

    float DESTROY_TIME = 5f;

    void OnEnable()
    {
        destroyTimer = 0f;
    }

    void Update()
    {
        if (GameController.instance.gameState != GameState.STATE_PLAYING)
            return;

        destroyTimer += Time.deltaTime;

        if (destroyTimer >= DESTROY_TIME)
            gameObject.SetActive(false);
    }
}

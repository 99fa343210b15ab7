/*
 * Counts seconds of play while the game is in the playing state and shows the rounded value in the
 * Text on this object. The "NewGame" event resets the count to zero, but only while this object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelTimer : MonoBehaviour
{
    float time;
    Text timerText;

    private void Awake()
    {
        timerText = GetComponent<Text>();
    }

    private void OnEnable()
    {
        EventManager.StartListening("NewGame", Initialize);
    }

    private void OnDisable()
    {
        EventManager.StopListening("NewGame", Initialize);
    }

    void Initialize()
    {
        time = 0f;
    }

    void Update()
    {
        if (GameController.instance.gameState != GameState.STATE_PLAYING)
            return;
        
        time += Time.deltaTime;
        timerText.text = Mathf.RoundToInt(time).ToString();
    }
}

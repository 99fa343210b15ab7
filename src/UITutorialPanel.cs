/*
 * Shows tutorial text and an animated hint image, then fades both out. Each HintMovement is an
 * inspector preset with a sprite, start and end anchored positions and a rotation. SetText and
 * SetHint make their element opaque and restart one shared timer. While the game is in the playing
 * state, Update slides the image toward its target over HINT_DELAY seconds and then fades both
 * elements. Because the timer is shared, a new text also restarts the image slide from its origin.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HintMovement
{
    public Sprite hintSprite;
    public Vector3 origin;
    public Vector3 target;
    public Vector3 rotation;
}

public class UITutorialPanel : MonoBehaviour {

    const float FADING_SPEED = 4f;
    const float HINT_DELAY = 0.5f;   // wait before fading out

    public HintMovement leftHint;
    public HintMovement rightHint;
    public HintMovement upHint;
    public HintMovement downHint;
    public HintMovement tapHint;

    Vector3 targetOrigin;
    Vector3 targetPos;

    Text text;
    Image image;

    float timer = 0f;
    bool fading;

    private void Awake()
    {
        text = GetComponentInChildren<Text>();
        image = GetComponentInChildren<Image>();
    }

    public void SetText(string newText)
    {
        text.text = newText;
        timer = 0f;

        fading = true;

        Color c = text.color;
        c.a = 1f;
        text.color = c;
    }

    public void SetHint(TutorialHint hint)
    {
        timer = 0f;
        fading = true;

        Color c = image.color;
        c.a = 1f;
        image.color = c;

        switch (hint)
        {
            case TutorialHint.ARROW_LEFT:
                // A hint value not listed here leaves the previous sprite and positions in place.
                SetImage(leftHint.target, leftHint.origin, leftHint.rotation, leftHint.hintSprite);
                break;
            case TutorialHint.ARROW_RIGHT:
                SetImage(rightHint.target, rightHint.origin, rightHint.rotation, rightHint.hintSprite);
                break;
            case TutorialHint.ARROW_UP:
                SetImage(upHint.target, upHint.origin, upHint.rotation, upHint.hintSprite);
                break;
            case TutorialHint.ARROW_DOWN:
                SetImage(downHint.target, downHint.origin, downHint.rotation, downHint.hintSprite);
                break;
            case TutorialHint.TAP:
                SetImage(tapHint.target, tapHint.origin, tapHint.rotation, tapHint.hintSprite);
                break;
        }
    }

    void SetImage(Vector3 target, Vector3 origin, Vector3 rotation, Sprite sprite)
    {
        targetPos = target;
        targetOrigin = origin;

        image.GetComponent<RectTransform>().anchoredPosition = origin;

        // This sets the world rotation, not the local one, from Euler angles in degrees.
        image.transform.rotation = Quaternion.Euler(rotation);

        image.sprite = sprite;

    }

    private void Update()
    {
        if (GameController.instance.gameState != GameState.STATE_PLAYING)
            return;

        // Fadeout texts..
        if (!fading) return;

        timer += Time.deltaTime;

        // Lerp clamps its factor at 1, so once the timer passes 0.5 s the image stays at its
        // target.
        image.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(targetOrigin, targetPos, timer / HINT_DELAY);

        if (timer >= HINT_DELAY)
        {
            Color c = image.color;
            // At 4 alpha per second, full opacity fades in 0.25 s, so a hint is gone about 0.75 s
            // of play after it is set.
            c.a -= Time.deltaTime * FADING_SPEED;

            image.color = c;

            c = text.color;
            c.a -= Time.deltaTime * FADING_SPEED;
            text.color = c;

            // Only the image's alpha ends the fade; the text keeps whatever alpha it has reached
            // at that point.
            if(image.color.a <= 0f)
                fading = false;
        }
    }

}

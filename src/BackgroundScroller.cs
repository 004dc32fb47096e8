/*
 * Scrolls an object left at a settable speed. Once it passes half its size left of its parent's
 * origin, it broadcasts ScrollEnd and jumps back to half its size on the right.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour
{
    public bool isActive = true;
    [SerializeField]
    private float speed = 1f;
    public float size = 2560f;

    // Update is called once per frame
    private void Update()
    {
        if (!isActive)
        {
            return;
        }

        transform.Translate(-speed * Time.deltaTime, 0, 0, Space.Self);

        // With size 2560, the wrap fires below x = -1280 and resets to x = 1280.
        if (transform.localPosition.x < -size / 2f)
        {
            SendMessage("ScrollEnd", SendMessageOptions.DontRequireReceiver);
            SendMessage("ScrollResetMessage", SendMessageOptions.DontRequireReceiver);
        }
       
    }

    private void ScrollResetMessage()
    {
        ScrollReset();
    }

    private void ChangeSpeedMessage(float value)
    {
        speed = value;
    }

    private void ScrollReset()
    {
        Vector3 position = transform.localPosition;
        position.x = size / 2;
        transform.localPosition = position;
    }
}

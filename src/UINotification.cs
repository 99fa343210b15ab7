/*
 * Shows popup notifications one at a time on this object. SetNotification pushes onto a stack and
 * displays at once only while the object is inactive. CloseNotification invokes the shown
 * notification's event, then shows the next one or hides. Being a stack, the order is last in,
 * first out: with A showing, B and C arriving, closing A shows C, then B.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class UINotification : MonoBehaviour {

    public Image image;
    public Text text;

    private UnityEvent currentEvent;

    private class NotificationParams
    {
        public Sprite image;
        public string text;
        public UnityEvent events;

        public NotificationParams(Sprite newImage, string newText, UnityEvent newEvent)
        {
            image = newImage;
            text = newText;
            events = newEvent;
        }
    };

    /// <summary>
    /// Non-generic, so entries are cast back to NotificationParams when popped.
    /// </summary>
    private Stack notifications = new Stack();

    private void LaunchNotification()
    {
        if (notifications.Count <= 0)
        {
            return;
        }

        NotificationParams notificationParams = notifications.Pop() as NotificationParams;

        image.sprite = notificationParams.image;
        text.text = notificationParams.text;
        currentEvent = notificationParams.events;

        // The object is activated only after its image and text are set.
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }        
    }

    public void CloseNotification()
    {
        // The event belongs to the notification being closed and runs before the next one is
        // shown.
        currentEvent.Invoke();

        if (notifications.Count > 0)
        {
            LaunchNotification();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void SetNotification(NotificationPopup notificationPopup)
    {
        NotificationParams notificationParams = new NotificationParams(notificationPopup.notificationImage, notificationPopup.notificationText, notificationPopup.notificationEvent);
        notifications.Push(notificationParams);

        // While one is already showing, the new entry waits for CloseNotification.
        if (!gameObject.activeInHierarchy)
        {
            LaunchNotification();
        }
    }
}

// Stand-in for the native rate-us dialog plug-in (MobileNativeRateUs, its events and MNDialogResult).
// Start prints the dialog, then sends "complete" with the button that the host set as the user's hand.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class CEvent
{
    public EventDispatcher dispatcher;
    public object data;
}

public class EventDispatcher
{
    List<KeyValuePair<string, Action<CEvent>>> listeners = new List<KeyValuePair<string, Action<CEvent>>>();

    public void addEventListener(string eventName, Action<CEvent> listener)
    {
        listeners.Add(new KeyValuePair<string, Action<CEvent>>(eventName, listener));
    }

    public void removeEventListener(string eventName, Action<CEvent> listener)
    {
        listeners.Remove(new KeyValuePair<string, Action<CEvent>>(eventName, listener));
    }

    protected void dispatch(string eventName, object data)
    {
        CEvent e = new CEvent();
        e.dispatcher = this;
        e.data = data;
        foreach (KeyValuePair<string, Action<CEvent>> listener in listeners.ToArray())
        {
            if (listener.Key == eventName) listener.Value(e);
        }
    }
}

public class MobileNativeRateUs : EventDispatcher
{
    string title, message, yes, later, no;

    public MobileNativeRateUs(string title, string message, string yes, string later, string no)
    {
        this.title = title;
        this.message = message;
        this.yes = yes;
        this.later = later;
        this.no = no;
    }

    /// <summary>The store pages are not opened here.</summary>
    public void SetAppleId(string appleId) { }

    public void SetAndroidAppUrl(string url) { }

    public void Start()
    {
        Debug.Log("Rate popup: " + title + " " + message + " [" + yes + "] [" + later + "] [" + no + "]");
        dispatch("complete", (int)Host.rateButton);
    }
}

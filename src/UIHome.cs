/*
 * Relays three UI button callbacks to subscribers through C# events; each handler does nothing
 * when no one has subscribed.
 */
using UnityEngine;
using System;

public class UIHome : MonoBehaviour
{
    public event Action OnStartEvent;
    public event Action OnMailEvent;
    public event Action OnPolicyEvent;

    public void OnStart()
    {
        // The null check keeps an unsubscribed event from throwing.
        if (OnStartEvent != null)
        {
            OnStartEvent();
        }
    }

    public void OnMail()
    {
        if (OnMailEvent != null)
        {
            OnMailEvent();
        }
    }

    public void OnPolicy()
    {
        if (OnPolicyEvent != null)
        {
            OnPolicyEvent();
        }
    }
}

/*
 * Links a GameEvent to a UnityEvent, forwarding each Raise to response while enabled. gameEvent
 * must be set before enabling, or OnEnable dereferences null.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameEventListener : MonoBehaviour
{
    public GameEvent gameEvent;
    public UnityEvent response;

    // Disabling also runs when the object is destroyed.
    private void OnEnable()
    {
        gameEvent.RegisterListener(this);
    }

    private void OnDisable()
    {
        gameEvent.UnregisterListener(this);
    }

    public void OnEventRaised()
    {
        response.Invoke();
    }
}

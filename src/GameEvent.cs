/*
 * Keeps a list of listeners and, on Raise, calls each one's OnEventRaised, the last registered
 * first. GameEventListener adds itself when enabled and removes itself when disabled; the list
 * allows duplicates, and Remove drops only the first match.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "System/GameEvent")]
public class GameEvent : ScriptableObject
{
    private readonly List<GameEventListener> listeners = new();

    public void Raise()
    {
        // Backwards, so a response may leave the list while it runs.
        for (int i = listeners.Count - 1; i >= 0; i--)
        {
            listeners[i].OnEventRaised();
        }
    }

    public void RegisterListener(GameEventListener listener)
    {
        listeners.Add(listener);
    }

    public void UnregisterListener(GameEventListener listener)
    {
        listeners.Remove(listener);
    }
}

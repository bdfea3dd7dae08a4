/*
 * Asset that holds the selected class as a plain integer.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "System/PlayerSelection")]
public class PlayerSelection : ScriptableObject
{
    public int selectedClass;
}

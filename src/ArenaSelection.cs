/*
 * Asset that holds a list of arena scene names as shared data.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "System/ArenaSelection")]
public class ArenaSelection : ScriptableObject
{
    public List<string> arenas;
}

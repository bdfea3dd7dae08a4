/*
 * Asset that holds the two sides' scores, A and B.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "System/MatchStats")]
public class MatchStats : ScriptableObject
{
    public int scoreA;
    public int scoreB;
}

/*
 * Asset that holds a player's maximum health and type sprite.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "System/PlayerStats")]
public class PlayerStats : ScriptableObject
{
    public int maxHealth;
    public Sprite typeImage;
}

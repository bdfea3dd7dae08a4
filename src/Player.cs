/*
 * Component that links a player object to its PlayerStats asset.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public PlayerStats stats;
}

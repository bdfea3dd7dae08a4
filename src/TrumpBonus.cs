/*
 * Deactivates this object on Awake unless the active scene's index in the arena list equals the
 * selected class.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrumpBonus : MonoBehaviour
{
    public ArenaSelection arenaSelection;
    public PlayerSelection playerSelection;

    void Awake()
    {
        if(arenaSelection.arenas.IndexOf(SceneManager.GetActiveScene().name) != playerSelection.selectedClass)
            this.gameObject.SetActive(false);
    }
}

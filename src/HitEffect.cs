/*
 * Spawns the effect prefab, unrotated, at the spawn point each time Space is pressed.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour
{
    public GameObject effect;
    public Transform spawnpoint;

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            Instantiate(effect, spawnpoint.position, Quaternion.identity);
        }
    }
}

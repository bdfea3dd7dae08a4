using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SetCharacterPicture : MonoBehaviour
{
    public Player player;
    
    // Start is called before the first frame update
    void Start()
    {
        // Set once at Start; later changes to stats do not update it.
        GetComponent<Image>().sprite = player.stats.typeImage;
    }
}

using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour
    where T : Component
{
    private static T instance;


    public static T Instance // look for the instance, if not invent it
    {
        get
        {
            if (instance == null)
            {
                // An existing object in the scene is used before a new one is made.
                instance = FindObjectOfType<T>();

                if (instance == null)
                {
                    GameObject obj = new GameObject { name = typeof(T).Name };
                    instance = obj.AddComponent<T>();
                }            
            }
           
            return instance;
        }
    }

    protected virtual void Awake() // So that child could overwrite Awake
    {
        if (instance == null) // first (most probably the only one) instance
        {
            // A subclass that is not a T leaves the slot empty.
            instance = this as T; // if a T, cast
            DontDestroyOnLoad(gameObject);
        }
        else // duplicate
        {
            // This destroys the whole GameObject, including its other components.
            Destroy(gameObject);
        }
    }
}

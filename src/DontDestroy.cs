using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        // Keeps this object alive across scene loads; a copy in a scene that is loaded again adds
        // another one.
        DontDestroyOnLoad(gameObject);
    }
}

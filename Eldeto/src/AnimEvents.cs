using UnityEngine;

public class AnimEvents : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Removes the whole object this component sits on, children included.
    /// </summary>
    void DestroySelf()
    {
        Destroy(gameObject);
    }
}

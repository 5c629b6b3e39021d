using UnityEngine;

/// <summary>
/// Holds no behaviour; movement lives in the two robot scripts.
/// </summary>
public class playerMovement : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no behaviour; adding it to an object has no effect.
/// </summary>
public class Remaining_Bullets : MonoBehaviour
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

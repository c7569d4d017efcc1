using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class Mode_Drop_Down : MonoBehaviour
{
    /// <summary>
    /// Static, so the value survives scene loads; 0 and 1 are the only modes set.
    /// </summary>
    public static int Mode;
    // Start is called before the first frame update
    void Start()
    {
        Mode = 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Dropdown values other than 0 and 1 leave Mode unchanged.
    /// </summary>
    public void ComboxselectedItem(UnityEngine.UI.Dropdown myItem)
    {
        switch (myItem.value)
        {
            case 0:
                Mode = 0;
                break;
            case 1:
                Mode = 1;
                break;
            default:
                break;
        }
    }
}

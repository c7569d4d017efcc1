using UnityEngine;

public class Mode_Select : MonoBehaviour
{
    /// <summary>
    /// Static mode flag, reset to 1 whenever this object starts.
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

    public void Mode_0()
    {
        Mode = 0;
    }

    public void Mode_1()
    {
        Mode = 1;
    }
}

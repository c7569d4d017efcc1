using UnityEngine;

/// <summary>
/// Holds no fields or logic; attaching it changes nothing.
/// </summary>
public class ShooterRotate : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }
}

/*
 * The M key shows or hides the system cursor, and Facial_Update_laugh sends "SetFace" with "laugh"
 * to this object's components.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class Facial_Update : MonoBehaviour {
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown (KeyCode.M)) {
            Cursor.visible = !Cursor.visible;
        }
    }

    public void Facial_Update_laugh () {
        // SendMessage reaches every component on this GameObject that has a SetFace method, and
        // logs an error if none does.
        base.SendMessage ("SetFace", "laugh");
    }
}

using UnityEngine;

public class RandomRotate : MonoBehaviour
{
    float rot;
    float add_rot;
    // Use this for initialization
    void Start ()
    {
        rot = Random.value * 360.0f;
        add_rot = Random.Range(720.0f, 3600.0f);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Turns by rot each frame, and rot grows by add_rot each frame.
        this.transform.Rotate(0.0f, 0.0f, rot);
        rot += add_rot;
    }
}

using UnityEngine;

public class Eye_Trail : MonoBehaviour
{
    Vector3 position;
	Vector3 screenToWorldPointPosition;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        position = Input.mousePosition;
		// z is the distance from the camera, so the trail follows the pointer on the plane 14
		// units in front of it.
		position.z = 14.0f;
		screenToWorldPointPosition = Camera.main.ScreenToWorldPoint (position);
		transform.position = screenToWorldPointPosition;

    }

    /// <summary>
    /// Targets hit by the trail are destroyed without adding to any counter.
    /// </summary>
    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Target")
        {
            Destroy(coll.gameObject);
        }
    }
}

using UnityEngine;

public class Destroy_Gameobject : MonoBehaviour
{
    private float time = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // The object removes itself three seconds of scaled time after it appears.
        if(time >= 3)
        {
            Destroy(gameObject);
        }
    }
}

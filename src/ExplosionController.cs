using UnityEngine;

public class ExplosionController : MonoBehaviour
{
    [SerializeField]
    ParticleSystem[] particleSystems;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The object is destroyed on the first frame in which none of its particle systems is
        // still playing.
        foreach(ParticleSystem p in particleSystems)
        {
            // An empty array passes this loop, so the object is destroyed on its first Update.
            if (p.isPlaying) return;
        }

        Destroy(this.gameObject);
    }
}

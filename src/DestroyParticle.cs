using UnityEngine;

public class DestroyParticle : MonoBehaviour
{

    ParticleSystem thisParticle;                            //このパーティクル

    // Use this for initialization
    void Start()
    {
        thisParticle = GetComponent<ParticleSystem>();      //このパーティクルを見る
        // Particles still alive when the duration ends are removed with the object.
        Destroy(this.gameObject, thisParticle.main.duration);
    }

    // Update is called once per frame
    void Update()
    {
    }
}

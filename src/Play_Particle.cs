using UnityEngine;

public class Play_Particle : MonoBehaviour
{
    private ParticleSystem particle_system; //パーティクル
    private ParticleSystem.EmissionModule emission; //パーティクルシステムのエミッションモジュール
    /// <summary>
    /// Static so that RayShot can switch emission on and off without holding a reference to this
    /// component.
    /// </summary>
    public static bool Particle_enabled; //パーティクルのフラグ

    // Start is called before the first frame update
    void Start()
    {
        Particle_enabled = false; //パーティクルのフラグ

        particle_system = GetComponent<ParticleSystem>();//Particleコンポーネントを代入
        emission = particle_system.emission;             //Emissionコンポーネントを代入
    }

    // Update is called once per frame
    void Update()
    {
        //パーティクルのフラグ
        if (Particle_enabled)
        {
            // Play is called every frame while the flag is set; emission is toggled separately, so
            // particles already alive can finish after it is switched off.
            particle_system.Play(); //パーティクル
            emission.enabled = true; //エミッションをON
        }
        else if (!Particle_enabled)
        {
            emission.enabled = false; //エミッションをOFF

        }
    }
}

/*
 * Pushes a bullet forward once when it spawns and keeps it hidden for its first 0.05 s. From 1 s
 * on it adds a downward pull each frame, and it is destroyed at 3 s. On hitting a Target while the
 * drop-down mode is 1, it moves to the Cartridge layer and spawns an explosion effect at every
 * contact point.
 */
using UnityEngine;

public class Bullet_Fire : MonoBehaviour
{
    float time;
    public GameObject Explosion_Effect;
    Vector3 effect_pos;
    public AudioClip Explosion_SE;
    public AudioClip Shoot_SE;
    MeshRenderer renderer;
    bool renderer_flag;

    void Start()
    {
        GetComponent<Rigidbody>().AddForce(transform.forward * 1000);

        renderer = GetComponent<MeshRenderer>();
        renderer.enabled = false;
        renderer_flag = false;
    }

    void Update()
    {
        time += Time.deltaTime;

        if (time > 0.05f && !renderer_flag)
        {
            renderer_flag = true;
            renderer.enabled = true;
        }

        if (time >= 1.0f)
            GetComponent<Rigidbody>().AddForce(new Vector3(0, -3.0f, 0));
        if (time >= 3.0f)
            Destroy(gameObject);
    }


    void OnCollisionEnter(Collision coll)
    {
        // The mode part of this check passes only when Mode is 1.
        if (coll.gameObject.tag == "Target" && (Mode_Drop_Down.Mode != 0 && Mode_Drop_Down.Mode == 1))
        {
            gameObject.layer = LayerMask.NameToLayer("Cartridge");

            ContactPoint[] contact = coll.contacts;

            foreach (ContactPoint cp in contact)
            {
                effect_pos = cp.point;
                // One effect per contact point, so a collision with several contacts spawns
                // several effects.
                Instantiate(Explosion_Effect, effect_pos, Quaternion.identity);
            }
        }
    }

}

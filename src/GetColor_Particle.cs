using UnityEngine;

public class GetColor_Particle : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {

        //Particle SystemへBeam Colorのパラメータ反映
        var ps = this.gameObject.GetComponent<ParticleSystem>();
        ps.startColor = this.transform.root.gameObject.GetComponent<BeamParam>().BeamColor;　　    //color
        // Multiplied, so the prefab's start size is the size at Scale 1.
        ps.startSize = ps.startSize * this.transform.root.gameObject.GetComponent<BeamParam>().Scale;
    }

    // Update is called once per frame
    void Update ()
    {

    }
}

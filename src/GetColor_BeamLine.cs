using UnityEngine;

/// <summary>
/// Copies colour, size, speed and max length from the BeamParam on the hierarchy root into this
/// object's BeamLine.
/// </summary>
public class GetColor_BeamLine : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        var param = transform.root.gameObject.GetComponent<BeamParam>();        //参照パラメータ(Prefabの親から取得)
        if (param == null)
        {
            // Without a BeamParam on the root, the BeamLine keeps its own values.
            return;
        }

        //Particle SystemへBeam Colorのパラメータ反映
        var line = this.gameObject.GetComponent<BeamLine>();        
        line.BeamColor = param.BeamColor;                            //color
        line.StartSize = param.Scale * 0.5f;                            //LineSize
        line.AnimationSpd = param.AnimationSpd;                              //SpeedofLine
        line.MaxLength = param.MaxLength;                                   //MaxLength
    }

    // Update is called once per frame
    void Update ()
    {

    }
}

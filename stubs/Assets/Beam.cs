// Stand-in for the beam effect asset: the parameter holders the scripts read and write.
using UnityEngine;

public class BeamParam : MonoBehaviour
{
    public Color BeamColor = Color.white;
    public float AnimationSpd = 0.1f;
    public float Scale = 1.0f;
    public float MaxLength = 32.0f;
    public bool bEnd;
    public bool bGero;

    // 終わったビームは消える
    void Update()
    {
        if (bEnd) Destroy(gameObject);
    }

    public void SetBeamParam(BeamParam param)
    {
        BeamColor = param.BeamColor;
        AnimationSpd = param.AnimationSpd;
        Scale = param.Scale;
        MaxLength = param.MaxLength;
    }
}

public class BeamWave : MonoBehaviour
{
    public Color col = Color.white;
}

public class BeamLine : MonoBehaviour
{
    public Color BeamColor = Color.white;
    public float StartSize = 1.0f;
    public float AnimationSpd = 0.1f;
    public float MaxLength = 32.0f;
}

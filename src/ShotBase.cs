using UnityEngine;

public class ShotBase : MonoBehaviour
{
    /// <summary>
    /// This class never sets or reads bEnd itself.
    /// </summary>
    public bool bEnd;                                               //生成終了チェック

	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
	}
}

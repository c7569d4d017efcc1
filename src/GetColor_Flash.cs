using UnityEngine;

/// <summary>
/// Needs a BeamParam on the hierarchy root, plus a SpriteRenderer and a Light here.
/// </summary>
public class GetColor_Flash : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        //Get parent game objects
        var param = transform.root.gameObject.GetComponent<BeamParam>();

        //flash setting
        gameObject.GetComponent<SpriteRenderer>().color = param.BeamColor;　　//change color
        var light = gameObject.GetComponent<Light>();
        light.color = param.BeamColor;                                              //change color
        // Multiplied, so the prefab's range is the range at Scale 1.
        light.range = light.range * param.Scale;
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}

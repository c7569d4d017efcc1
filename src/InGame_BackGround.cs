using UnityEngine;

public class InGame_BackGround : MonoBehaviour
{
    private Camera cam;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void Set_BackGround(BackGroundColorInterface.BaseItem background_item)
    {
        // Camera.main is looked up on each call, so a camera tagged MainCamera must exist when the
        // scene loads.
        cam = Camera.main;
        cam.clearFlags = background_item.CameraClearFlags;
        cam.backgroundColor = background_item.Color;
    }
}

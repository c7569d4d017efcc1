/*
 * Picks the image to scratch from the YOUR_RESOURCES/Scratch folder beside the data folder, scales
 * this object to the image's aspect ratio, shows it on its own material and hands the texture and
 * scale to the PaintController on BlackPlane. Doing this in Awake sets the values before
 * PaintController.Start reads them. When the folder is empty the serialized fallback texture is
 * used instead. Start then reports the mode and file count to ScratchModeManager.
 */
using System.IO;
using UnityEngine;

public class GetImageFor2D : MonoBehaviour
{
    string[] path_array;
    string path;
    WWW www;
    Material _material;
    /// <summary>
    /// Static, so the position survives scene reloads; starting at -1 makes the first advance show
    /// file 0.
    /// </summary>
    public static int display_Num { get; set; } = -1;
    public static bool Is_Order_Random { get; set; }

    Texture2D thisTexture;
    [SerializeField] Texture2D NullImage;

    GameObject BlackPlane;

    float ratio;

    void Awake()
    {
        BlackPlane = GameObject.Find("BlackPlane");
        _material = GetComponent<Renderer>().material;
        path_array = Directory.GetFiles(Application.dataPath + "/../YOUR_RESOURCES/Scratch/", "*.*");

        // A ratio above 1.5 counts as a wide screen: 16:9 (about 1.78) takes that branch, 4:3
        // (about 1.33) takes the other.
        ratio = (float)Screen.width / Screen.height;
        Debug.Log("ratio: " + ratio.ToString());

        if (path_array.Length <= 0)
        {
            thisTexture = NullImage;
            if (ratio > 1.5f)
            {
                if (thisTexture.width > thisTexture.height)
                {
                    // On a wide screen the fallback image is scaled down to 0.9 when it is
                    // landscape.
                    gameObject.transform.localScale = new Vector3(0.9f * ((float)thisTexture.width / thisTexture.height), 1f, 0.9f);
                }
                else if (thisTexture.width < thisTexture.height)
                {
                    gameObject.transform.localScale = new Vector3(1f * ((float)thisTexture.width / thisTexture.height), 1f, 1f);
                }
            }
            else
            {
                if (thisTexture.width > thisTexture.height)
                {
                    gameObject.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f * ((float)thisTexture.height / thisTexture.width));
                }
                else if (thisTexture.width < thisTexture.height)
                {
                    gameObject.transform.localScale = new Vector3(1f * ((float)thisTexture.width / thisTexture.height), 1f, 1f);
                }
            }
            
            
            BlackPlane.GetComponent<PaintController>().GetTargetTexture(thisTexture, new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z));
            _material.mainTexture = thisTexture;
            return;
        }


        // In order mode each load moves one file forward and wraps, e.g. with 3 files: 0, 1, 2, 0.
        // Random mode picks any index, so the same image can appear twice in a row.
        display_Num++;
        if (display_Num >= path_array.Length)
        {
            display_Num = 0;
        }
        if (Is_Order_Random)
        {
            display_Num = UnityEngine.Random.Range(0, path_array.Length);
        }

        path = "file://" + path_array[display_Num];

        www = new WWW(path);
        thisTexture = www.texture;

        //プレーンのサイズを画像に合わせて変更
        if (ratio > 1.5f)
        {
            // On wide screens x becomes width/height with y and z at 1, e.g. a 1920x1080 image
            // gives x of about 1.78. A square image matches neither test and keeps its existing
            // scale.
            if (thisTexture.width > thisTexture.height)
            {
                gameObject.transform.localScale = new Vector3(1f * ((float)thisTexture.width / thisTexture.height), 1f, 1f);
            }
            else if (thisTexture.width < thisTexture.height)
            {
                gameObject.transform.localScale = new Vector3(1f * ((float)thisTexture.width / thisTexture.height), 1f, 1f);
            }
        }
        else
        {
            if (thisTexture.width > thisTexture.height)
            {
                // On narrower screens a landscape image gets 1.4 with z shrunk by height/width,
                // e.g. 1200x900 gives z of 1.05; a portrait image uses width/height for x.
                gameObject.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f * ((float)thisTexture.height / thisTexture.width));
            }
            else if (thisTexture.width < thisTexture.height)
            {
                gameObject.transform.localScale = new Vector3(1f * ((float)thisTexture.width / thisTexture.height), 1f, 1f);
            }
        }
        
        
        BlackPlane.GetComponent<PaintController>().GetTargetTexture(thisTexture, new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z));
        _material.mainTexture = thisTexture;
    }

    void Start()
    {
        FindObjectOfType<ScratchModeManager>().Text_Set(Is_Order_Random, path_array.Length);
    }

    void Update()
    {
    }
}

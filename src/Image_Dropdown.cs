/*
 * Fills a dropdown with a "Random" entry followed by every file in a YOUR_RESOURCES folder next to
 * the data folder, each shown with its image as a sprite. The chosen background is remembered with
 * SaveGame under "Background". Entry 0 stands for "Random" and entry i for path_array[i - 1]. The
 * selected index is mirrored into Image_Num and DontDestroyObject.Image_Num.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using System.IO;
using BayatGames.SaveGameFree;

public class Image_Dropdown : MonoBehaviour
{
    public Dropdown Image_DropDown;
    private string[] path_array;
    private int file_num;
    private string path;
    private string File_Name;
    
    private string file_path;
    private string background;
    /// <summary>
    /// Write-only property: an assignment updates the field and saves the value in one step.
    /// </summary>
    private string Set_BackGround {
        set {
            background = value;
            SaveGame.Save<string>("Background", value);
        }
    }

    static public int Image_Num;

    [SerializeField]
    private Sprite sprite_Random;

    // Start is called before the first frame update
    void Start()
    {
        // "Random" is the default when nothing has been saved.
        background = SaveGame.Load<string>("Background", "Random");

        // Directory.GetFiles throws DirectoryNotFoundException when the folder is missing; the
        // order of the array it returns sets the order of the entries.
        path_array = Directory.GetFiles(Application.dataPath + "/../YOUR_RESOURCES","*.*");
        // The saved full path must match a listed path exactly: if it is the second file, index 1
        // gives entry 2, and a file that is not found gives 0, the "Random" entry.
        int index = System.Array.IndexOf(path_array, background);
        if (index == -1) {
            DontDestroyObject.Image_Num = 0;
            
        } else {
            DontDestroyObject.Image_Num = index+1;
        }

        file_num = path_array.Length;

        if (Image_DropDown)
        {
            Image_DropDown.ClearOptions();
            var valueAry = new List<Dropdown.OptionData>();
            valueAry.Add(new Dropdown.OptionData("Random", sprite_Random));

            for (int i = 0; i < file_num; i++) 
            {
                // Each file URL is loaded through WWW, and its sprite covers the whole texture
                // with the pivot at the center.
                path = "file://" + path_array[i];
                File_Name = Path.GetFileNameWithoutExtension(path);
                var texture = new WWW(path).texture;
                valueAry.Add(new Dropdown.OptionData(File_Name,Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f,0.5f))));
            }

            Image_DropDown.AddOptions(valueAry);
            // Selects the saved entry; Image_Num is updated only when a dropdown is assigned.
            Image_DropDown.value = DontDestroyObject.Image_Num;
            Image_Num = DontDestroyObject.Image_Num;
            // On each change, both numbers follow the entry, and the matching path is saved, or
            // "Random" for entry 0.
            Image_DropDown.onValueChanged.AddListener((int value) => {
                DontDestroyObject.Image_Num = Image_DropDown.value;
                Image_Num = DontDestroyObject.Image_Num;
                if (Image_DropDown.value == 0) {
                    Set_BackGround = "Random";
                } else {
                    Set_BackGround = path_array[Image_DropDown.value-1];
                }
                
            });
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}

using UnityEngine;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Loads the background images from the YOUR_RESOURCES folder.
/// </summary>
public class Image_Load: MonoBehaviour {
  /// <summary>
  /// Background reference
  /// </summary>
  private GameObject Image;

  /// <summary>
  /// Texture width
  /// </summary>
  private int tex_width;

  /// <summary>
  /// of texture height
  /// </summary>
    private int tex_height;
    private WWW www;

    /// <summary>
    /// Path carriers
    /// </summary>
    private string[] path_array;
    private string path;

        // texture2d instance manufacturing
    private Texture2D texture;
    private Sprite sprite;

    //Resize size
    private float image_size_width;
    private float image_size_height;
    private float resize_width;
    private float resize_height;
    private float texture_retio;

    /// <summary>
    /// The number of image files
    /// </summary>
    private int file_num;

    /// <summary>
    /// Call index
    /// </summary>
    private int rand;

    /// <summary>
    /// One of the counters
    /// </summary>
    private int load_num = 0;

    /// <summary>
    /// Png path
    /// </summary>
    string file_path;

    // Use this for initialization
    void Start()
    {
        load_num = 0;

        Image = GameObject.Find("Image_Canvas/Image");
        // These two sizes are assigned crosswise, but both are replaced by the texture size before
        // they are used.
        image_size_height = Image.GetComponent<RectTransform>().sizeDelta.x;
        image_size_width = Image.GetComponent<RectTransform>().sizeDelta.y;
        // Every file in YOUR_RESOURCES beside the data folder is listed, whatever its type. An
        // empty folder makes file_num 0, and the indexing below then fails.
        path_array = Directory.GetFiles(Application.dataPath+ "/../YOUR_RESOURCES", "*.*");
        Debug.Log(string.Join("\n", path_array));

        file_num = path_array.Length;

        // An Image_Num of 0 picks an image at random. Otherwise the 1-based dropdown value is
        // turned into an array index by subtracting 1.
        if (DontDestroyObject.Image_Num == 0) {
            int index = Random.Range(0, file_num);
            path = "file://" + path_array[index];
        } else {
            path = "file://" + path_array[Image_Dropdown.Image_Num - 1];
        }

        www = new WWW(path);
        texture = www.texture;

        GazeView.UseImageName_str = Path.GetFileName(path);

        image_size_width = texture.width;
        image_size_height = texture.height;

        resize_height = 565;
        // The height is fixed at 565 and the width scaled to keep the aspect ratio. For example, a
        // 1920x1080 image gives 565*1.778, about 1004.
        resize_width = resize_height * (image_size_width / image_size_height);

        //Resize 
        if (image_size_width > image_size_height && resize_width > 1158) {
            texture_retio = image_size_height / image_size_width;
            resize_width = 1158;
            resize_height = texture_retio * resize_width;
        } else if (image_size_height > image_size_width && resize_height > 565) {
            texture_retio = image_size_width / image_size_height;
            resize_height = 565;
            resize_width = texture_retio * image_size_height;
        }

        Image.GetComponent<RectTransform>().sizeDelta = new Vector2(resize_width, resize_height);

        sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        Image.GetComponent<Image>().sprite = sprite;

        //extension
        if (((float)Screen.width / Screen.height) < 1.5f) {
            Image.transform.localScale = new Vector3(0.73f, 0.73f, 0.73f);
        }
  }

  // Update is called once per frame
  void Update() { }

  /// <summary>
  /// Map replacement event
  /// </summary>
  public void Image_Change() {
    ++load_num;

    // Loads 1 to 3 and load 5 onward pick randomly. Load 4 picks the chosen image as Start does.
    if (load_num != 4 || DontDestroyObject.Image_Num == 0) {
      rand = Random.Range(0, file_num);
      path = "file://" + path_array[rand];
    } else if (load_num == 4) {
      path = "file://" + path_array[Image_Dropdown.Image_Num - 1];
    }

    www = new WWW(path);
    texture = www.texture;

    GazeView.UseImageName_str = Path.GetFileName(path);

    image_size_width = texture.width;
    image_size_height = texture.height;

    resize_height = 565;
    resize_width = resize_height * (image_size_width / image_size_height);

    if (image_size_width > image_size_height && resize_width > 1158) {
      texture_retio = image_size_height / image_size_width;
      resize_width = 1158;
      resize_height = texture_retio * resize_width;
    } else if (image_size_height > image_size_width && resize_height > 565) {
      texture_retio = image_size_width / image_size_height;
      resize_height = 565;
      resize_width = texture_retio * image_size_height;
    }

    Image.GetComponent<RectTransform>().sizeDelta = new Vector2(resize_width, resize_height);

    sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
    Image.GetComponent<Image>().sprite = sprite;
  }
}

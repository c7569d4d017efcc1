/*
 * Fills a TextMeshPro dropdown with the background choices in array_Item and restores the saved
 * index. On every selection it saves the index, passes the chosen item to Asteroid_PropatyDate and
 * plays a sound effect. Each item supplies a camera clear mode and a colour: the first uses the
 * skybox and the rest fill the camera with a solid colour. InGame_BackGround applies these to the
 * main camera in the game scene.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using BayatGames.SaveGameFree;

/// <summary>
/// 背景の色を変えるインターフェイス
/// </summary>
public class BackGroundColorInterface : MonoBehaviour
{
    [SerializeField]
    private TMP_Dropdown dropdown_Color;
    [SerializeField]
    private AudioClip SE;
    [SerializeField]
    private AudioSource audioSource;

    Asteroid_PropatyDate propatyDate;

    /// <summary>
    /// A dropdown index is used directly as an index into this array, and the saved integer refers
    /// to the same position. Reordering the entries therefore changes what an existing save
    /// selects.
    /// </summary>
    BaseItem[] array_Item = 
    {
        new SkyBoxItem("Origine"),
        new ColorItem(Color.black, "Black"),
        new ColorItem(Color.white, "White"),
        new ColorItem(Color.red, "Red"),
        new ColorItem(Color.blue, "Bule"),
        new ColorItem(Color.green, "Green"),
        new ColorItem(Color.magenta, "Magenta"),
        new ColorItem(Color.cyan, "Cyan"),
        new ColorItem(Color.yellow,"Yellow")
    };

    private int dropdown_number;

    private const string KEY_Backgrounditem_Number = "Key_BackgroundItem";
    private void Start()
    {
        propatyDate = FindObjectOfType<Asteroid_PropatyDate>();
        Dropdown_AddItem();
        // The saved index is written to the dropdown before the listener is added, so that
        // assignment does not reach DropDownEvent. The explicit call below then applies it once,
        // sound included.
        dropdown_number = SaveGame.Load<int>(KEY_Backgrounditem_Number, 0);
        dropdown_Color.value = dropdown_number;
        DropDownEvent(dropdown_number);
        dropdown_Color.onValueChanged.AddListener(a =>
        {
            DropDownEvent(dropdown_Color.value);
        });
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void Dropdown_AddItem()
    {
        var Items = new List<TMP_Dropdown.OptionData>();

        foreach(BaseItem i in array_Item)
        {
            Items.Add(new TMP_Dropdown.OptionData { text = i.Name });
        }

        // Clearing first keeps option indices aligned with array_Item if this runs more than once.
        dropdown_Color.ClearOptions();
        dropdown_Color.AddOptions(Items);
    }

    public void DropDownEvent(int dropdown_num)
    {
        dropdown_number = dropdown_num;
        SaveGame.Save<int>(KEY_Backgrounditem_Number, dropdown_number);
        // Setting value to the index it already holds does not raise onValueChanged again, so this
        // does not loop back into the listener.
        dropdown_Color.value = dropdown_number;
        propatyDate.Set_BackGround(array_Item[dropdown_number]);
        audioSource.PlayOneShot(SE);
    }

    /// <summary>
    /// バックグラウンドの色情報を持つ抽象クラス
    /// </summary>
    public abstract class BaseItem
    {
        private string item_name;
        /// <summary>
        /// カメラ背景の色情報
        /// </summary>
        public BaseItem(string name)
        {
            this.item_name = name;
        }

        public string Name { get { return item_name; } }
        public abstract Color Color { get; }
        public abstract CameraClearFlags CameraClearFlags { get; }
    }

    /// <summary>
    /// カメラ背景色クラス
    /// </summary>
    public class ColorItem : BaseItem
    {
        Color this_Color;
        public ColorItem(Color color, string name) : base(name)
        {
            this.this_Color = color;
        }

        public override Color Color
        {
            get
            {
                return this_Color;
            }
        }

        public override CameraClearFlags CameraClearFlags
        {
            get { return CameraClearFlags.SolidColor; }
        }
    }

    public class SkyBoxItem : BaseItem
    {
        public SkyBoxItem(string name) : base(name)
        {
        }

        /// <summary>
        /// With Skybox clear flags the camera does not fill with backgroundColor, so this black
        /// value does not show.
        /// </summary>
        public override Color Color
        {
            get { return Color.black; }
        }

        public override CameraClearFlags CameraClearFlags
        {
            get { return CameraClearFlags.Skybox; }
        }
    }
}

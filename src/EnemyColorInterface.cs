/*
 * Builds the enemy colour dropdown from the list in EnemyColorItem and restores the saved index.
 * On each change it picks the matching EnemyColor, sends it to Asteroid_PropatyDate and saves the
 * index. Awake resolves the dropdown and Asteroid_PropatyDate so that Start can use them.
 * EnemyColorItem holds the current choice and is replaced rather than changed on each selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BayatGames.SaveGameFree;

/// <summary>
/// 敵の色設定を行うインターフェイス
/// </summary>
public class EnemyColorInterface : MonoBehaviour
{
    [SerializeField]
    GameObject colorSet_Dropdown;

    TMP_Dropdown Dropdown_EnemyColor;

    private int colorDropdownNumber;

    private Asteroid_PropatyDate asteroid_PropatyDate;
    private EnemyColorItem colorItem;

    private const string KEY_SelectedItem_Num = "EnemyColorDropdownNumber";
    private void Awake()
    {
        Dropdown_EnemyColor = colorSet_Dropdown.GetComponent<TMP_Dropdown>();
        asteroid_PropatyDate = FindObjectOfType<Asteroid_PropatyDate>();
    }

    private void Start()
    {
        Set_DropdownItem();
        // The saved index is assigned before the listener exists, so only the Change_EnemyColor
        // call at the end of Start applies it and the index is not re-saved on load.
        Dropdown_EnemyColor.value = SaveGame.Load<int>(KEY_SelectedItem_Num, 0);
        Dropdown_EnemyColor.onValueChanged.AddListener(a =>
        {
            Change_EnemyColor();
            SaveGame.Save<int>(KEY_SelectedItem_Num, Dropdown_EnemyColor.value);
        });
        Change_EnemyColor();
    }

    /// <summary>
    /// Dropdownに敵の色を追加する
    /// </summary>
    private void Set_DropdownItem()
    {
        Dropdown_EnemyColor.ClearOptions();
        var colorOptions = new List<TMP_Dropdown.OptionData>();

        // The Red colour here is just a starting value. The options come from EnemyColorItems, and
        // Change_EnemyColor replaces this instance at the end of Start.
        colorItem = new EnemyColorItem(new SignalEnemyColor(Color.red, "Red"));

        foreach (EnemyColor item in colorItem.EnemyColorItems)
        {
            colorOptions.Add(new TMP_Dropdown.OptionData { text = item.Color_Name });
        }

        Dropdown_EnemyColor.AddOptions(colorOptions);
    }

    private void Change_EnemyColor()
    {
        colorDropdownNumber = Dropdown_EnemyColor.value;
        // The dropdown index selects from EnemyColorItems in the order the options were added,
        // e.g. index 3 gives the Red entry. The result is wrapped in a new EnemyColorItem.
        colorItem = colorItem.Change_EnemyColor(colorItem.EnemyColorItems[colorDropdownNumber]);
        asteroid_PropatyDate.SetEnemyColor(colorItem.this_EnemyColor);
    }
}

public class EnemyColorItem
{
    public EnemyColor this_EnemyColor;

    /// <summary>
    /// Index 0 is the RandomEnemyColor entry and indices 1 to 8 are fixed colours. Every
    /// EnemyColorItem builds its own copy of this array.
    /// </summary>
    public EnemyColor[] EnemyColorItems =
    {
        new RandomEnemyColor(),
        new SignalEnemyColor(Color.black,"Black"),
        new SignalEnemyColor(Color.white,"White"),
        new SignalEnemyColor(Color.red,"Red"),
        new SignalEnemyColor(Color.blue,"Blue"),
        new SignalEnemyColor(Color.green,"Green"),
        new SignalEnemyColor(Color.magenta,"Magenta"),
        new SignalEnemyColor(Color.cyan,"Cyan"),
        new SignalEnemyColor(Color.yellow,"Yellow")
    };

    public EnemyColorItem(EnemyColor enemyColor)
    {
        this.this_EnemyColor = enemyColor;
    }

    public EnemyColorItem Change_EnemyColor(EnemyColor enemyColor)
    {
        return new EnemyColorItem(enemyColor);
    }
}

/// <summary>
/// 敵の色情報を持つ基底クラス
/// </summary>
public class EnemyColor
{
    /// <summary>
    /// Without an override, these read-only properties return defaults: an all-zero Color and a
    /// null name.
    /// </summary>
    public virtual Color Color { get; }
    public virtual string Color_Name { get; }
}

/// <summary>
/// 指定した色の敵の色情報を持つクラス
/// </summary>
public class SignalEnemyColor : EnemyColor
{
    public override Color Color { get; }
    public override string Color_Name { get; }

    public SignalEnemyColor(Color _color, string _color_name)
    {
        this.Color = _color;
        this.Color_Name = _color_name;
    }
}

/*
 * Lets the player choose between two attack types with a pair of buttons and keeps the choice
 * saved. At Start it loads the saved type (Bullet if none) and applies it. It then wires the
 * visible button to Bullet and the invisible button to Pointer. Each application forwards the type
 * to Asteroid_PropatyDate, recolours the buttons and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BayatGames.SaveGameFree;

/// <summary>
/// 弾の見え方を設定するインターフェイス
/// </summary>
public class BulletVisibleInterface : MonoBehaviour
{
    [SerializeField]
    private GameObject VisibleButton_Object;
    [SerializeField]
    private GameObject InVisibleButton_Object;

    ShooterAtackService.AtackType setting_Atacktype;
    Asteroid_PropatyDate propatyDate;

    Color On_Color { get; } = Color.white;
    Color Off_Color { get; } = Color.gray;

    ShooterAtackService.AtackType Setting_AtackType
    {
        get
        {
            return setting_Atacktype;
        }
        set
        {
            setting_Atacktype = value;
        }
    }
    private const string KEY_AtackType = "AtackType";
    private void Start()
    {
        propatyDate = FindObjectOfType<Asteroid_PropatyDate>();
        setting_Atacktype = SaveGame.Load<ShooterAtackService.AtackType>(KEY_AtackType, ShooterAtackService.AtackType.Bullet);

        Debug.Log("データ読み込み：" + setting_Atacktype);

        Set_AtackType(setting_Atacktype);

        VisibleButton_Object.GetComponent<Button>().onClick.AddListener(() =>
        {
            Set_AtackType(ShooterAtackService.AtackType.Bullet);
        });

        InVisibleButton_Object.GetComponent<Button>().onClick.AddListener(() =>
        {
            Set_AtackType(ShooterAtackService.AtackType.Pointer);
        });
    }

    private void Set_AtackType(ShooterAtackService.AtackType atackType)
    {
        Setting_AtackType = atackType;
        propatyDate.Set_AtackType(Setting_AtackType);
        ButtonStateUpdate(atackType);
        SaveGame.Save<ShooterAtackService.AtackType>(KEY_AtackType, setting_Atacktype);
        Debug.Log("セーブ : " + setting_Atacktype);
    }

    private void ButtonStateUpdate(ShooterAtackService.AtackType atackType)
    {
        int i = (int)atackType;
        // The enum value is used as an array index: the button at that position turns white and
        // the other turns gray, e.g. a value of 1 lights InVisibleButton_Object. This agrees with
        // the listeners when Bullet is 0 and Pointer is 1.
        GameObject[] gameObjects = { VisibleButton_Object, InVisibleButton_Object };
        for (int number = 0; number < gameObjects.Length; number++)
        {
            if (number == i)
            {
                gameObjects[number].GetComponent<Image>().color = On_Color;
            }
            else
            {
                gameObjects[number].GetComponent<Image>().color = Off_Color;
            }
        }
    }
}

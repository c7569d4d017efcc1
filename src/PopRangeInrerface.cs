/*
 * Lets three buttons set the asteroid pop range to S, M or L, mapped to 5, 7 and 9. Start builds
 * the size-to-value table, loads the saved choice with SaveGame (S when nothing is saved), wraps
 * its value in a Pop_Range for Asteroid_PropatyDate and highlights the matching button. A click
 * replaces the Pop_Range, passes it on, saves the choice and updates the highlight.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;
public class PopRangeInrerface : MonoBehaviour
{
    [SerializeField] private Button[] size_Buttons = new Button[3];//ポップレンジを変化させるのボタンオブジェクト
    private Pop_Range this_PopRange;
    private Asteroid_PropatyDate asteroid_Propaty;
    Dictionary<SizeType, float> SizeType_SizeValue = new Dictionary<SizeType, float>();

    /// <summary>
    /// Parallel to size_Values: index i pairs key and value, so M maps to 7.
    /// </summary>
    private SizeType[] size_Keys { get; } = {SizeType.S, SizeType.M, SizeType.L};//Sizetypeの値
    private float[] size_Values { get; } = {5.0f,7.0f,9.0f};//セットするポップレンジの値
    private const string KEY_PopRange = "PopRange";//データ保存先
    /// <summary>
    /// Members take 0, 1, 2 in order, which Update_ButtonState compares with button indices, so
    /// button order must follow S, M, L.
    /// </summary>
    private enum SizeType
    {
        S,
        M,
        L
    }

    void Awake()
    {
        // Found in Awake so it is set before Start hands it the first Pop_Range.
        asteroid_Propaty = FindObjectOfType<Asteroid_PropatyDate>();

    }
    void Start()
    {
        for (int i = 0; i < size_Keys.Length; i++)
        {
            SizeType_SizeValue.Add(size_Keys[i], size_Values[i]);
        }

        PopRange_SetUp();
        Button_Setup();

    }

    private void PopRange_SetUp()
    {
        SizeType startType = SaveGame.Load(KEY_PopRange, SizeType.S);
        this_PopRange = new Pop_Range(SizeType_SizeValue[startType]);
        asteroid_Propaty.Set_PopRange(this_PopRange);
        Update_ButtonState(startType);
    }

    private Color On_Color { get; } = Color.white;

    private Color Off_Color { get; } = Color.gray;

    void Set_Size(SizeType set_sizetype)
    {
        // ChangeValue returns a new Pop_Range, so the property data is given a fresh instance each
        // time.
        this_PopRange = this_PopRange.ChangeValue(SizeType_SizeValue[set_sizetype]);
        asteroid_Propaty.Set_PopRange(this_PopRange);
        SaveGame.Save(KEY_PopRange, set_sizetype);
    }

    void Button_Setup()
    {
        for (int i = 0; i < size_Buttons.Length; i++)
        {
            int loop_num = i;
            size_Buttons[loop_num].onClick.AddListener(() =>
            {
                Set_Size(size_Keys[loop_num]);
                Update_ButtonState(size_Keys[loop_num]);
            });
        }
    }

    void Update_ButtonState(SizeType sizetype)
    {
        for (int i = 0; i < size_Buttons.Length; i++)
        {
            if (i == (int) sizetype)
            {
                size_Buttons[i].GetComponent<Image>().color = On_Color;
            }
            else
            {
                size_Buttons[i].GetComponent<Image>().color = Off_Color;
            }
        }
    }


}

/*
 * Keeps the player's choice among four options in the static Gun_Type_Num, loads it from SaveGame
 * in Awake and saves it whenever it changes. The four public methods only set the number and play
 * a sound; Update notices the change through old_num, restyles the buttons and saves. The chosen
 * button is drawn white at 85 by 85 and the others grey at 75 by 75. Other code reads the number,
 * such as the cursor choice for value 3.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using BayatGames.SaveGameFree;

public class Gun_Type : MonoBehaviour {
    /// <summary>
    /// Static, so the choice outlives this component and scene changes and can be set from
    /// anywhere; each new instance reloads it in Awake. Values 0 to 3 each match one button.
    /// </summary>
    public static int Gun_Type_Num;
    /// <summary>
    /// Value last applied to the buttons; comparing against it lets Update restyle and save once
    /// per change instead of on every frame.
    /// </summary>
    int old_num;
    /// <summary>
    /// These four buttons stand for values 0, 1, 2 and 3, in field order.
    /// </summary>
    [SerializeField] public GameObject Lazer_Gun_Btn;
    [SerializeField] public GameObject Ai_Chan_Btn;
    [SerializeField] public GameObject NojaOji_Btn;
    [SerializeField] public GameObject None_Btn;
    /// <summary>
    /// on_Color is white and off_Color mid grey; both are set in Start.
    /// </summary>
    Color on_Color, off_Color;
    Vector2 big_Btn, small_Btn;
    [SerializeField] public AudioSource Select_SE;
    /// <summary>
    /// SaveGame key under which the choice is stored.
    /// </summary>
    string key_Gun_Type;

    void Awake () {
        key_Gun_Type = "key_Gun_Type";
        // Loaded in Awake so that the value is ready before this component's Start styles the
        // buttons.
        Gun_Type_Num = SaveGame.Load<int>(key_Gun_Type);
    }
    void Start () {
        on_Color = new Color (1, 1, 1);
        off_Color = new Color (0.5f, 0.5f, 0.5f);
        big_Btn = new Vector2 (85, 85);
        small_Btn = new Vector2 (75, 75);
        // Each branch highlights one button and shrinks the rest; a number outside 0 to 3 matches
        // no branch and leaves the buttons as laid out in the scene.
        if (Gun_Type_Num == 0) {
            Lazer_Gun_Btn.GetComponent<Image> ().color = on_Color;
            Lazer_Gun_Btn.GetComponent<RectTransform> ().sizeDelta = big_Btn;
            Ai_Chan_Btn.GetComponent<Image> ().color = off_Color;
            Ai_Chan_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            NojaOji_Btn.GetComponent<Image> ().color = off_Color;
            NojaOji_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            None_Btn.GetComponent<Image> ().color = off_Color;
            None_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
        }else if (Gun_Type_Num == 1) {
            Lazer_Gun_Btn.GetComponent<Image> ().color = off_Color;
            Lazer_Gun_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            Ai_Chan_Btn.GetComponent<Image> ().color = on_Color;
            Ai_Chan_Btn.GetComponent<RectTransform> ().sizeDelta = big_Btn;
            NojaOji_Btn.GetComponent<Image> ().color = off_Color;
            NojaOji_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            None_Btn.GetComponent<Image> ().color = off_Color;
            None_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
        }else if (Gun_Type_Num == 2) {
            Lazer_Gun_Btn.GetComponent<Image> ().color = off_Color;
            Lazer_Gun_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            Ai_Chan_Btn.GetComponent<Image> ().color = off_Color;
            Ai_Chan_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            NojaOji_Btn.GetComponent<Image> ().color = on_Color;
            NojaOji_Btn.GetComponent<RectTransform> ().sizeDelta = big_Btn;
            None_Btn.GetComponent<Image> ().color = off_Color;
            None_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
        }else if (Gun_Type_Num == 3) {
            Lazer_Gun_Btn.GetComponent<Image> ().color = off_Color;
            Lazer_Gun_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            Ai_Chan_Btn.GetComponent<Image> ().color = off_Color;
            Ai_Chan_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            NojaOji_Btn.GetComponent<Image> ().color = off_Color;
            NojaOji_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            None_Btn.GetComponent<Image> ().color = on_Color;
            None_Btn.GetComponent<RectTransform> ().sizeDelta = big_Btn;
        }
        // Set after styling so that Update does not restyle the same value on its first frame.
        old_num = Gun_Type_Num;
    }

    void Update () {
        // Change detection: clicking the third button sets 2 while old_num is 0, so the next
        // Update highlights it, saves 2 and sets old_num to 2.
        if (old_num != Gun_Type_Num) {
            if (Gun_Type_Num == 0) {
                Lazer_Gun_Btn.GetComponent<Image> ().color = on_Color;
                Lazer_Gun_Btn.GetComponent<RectTransform> ().sizeDelta = big_Btn;
                Ai_Chan_Btn.GetComponent<Image> ().color = off_Color;
                Ai_Chan_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
                NojaOji_Btn.GetComponent<Image> ().color = off_Color;
                NojaOji_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
                None_Btn.GetComponent<Image> ().color = off_Color;
                None_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            }else if (Gun_Type_Num == 1) {
                Lazer_Gun_Btn.GetComponent<Image> ().color = off_Color;
                Lazer_Gun_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
                Ai_Chan_Btn.GetComponent<Image> ().color = on_Color;
                Ai_Chan_Btn.GetComponent<RectTransform> ().sizeDelta = big_Btn;
                NojaOji_Btn.GetComponent<Image> ().color = off_Color;
                NojaOji_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
                None_Btn.GetComponent<Image> ().color = off_Color;
                None_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            }else if (Gun_Type_Num == 2) {
                Lazer_Gun_Btn.GetComponent<Image> ().color = off_Color;
                Lazer_Gun_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
                Ai_Chan_Btn.GetComponent<Image> ().color = off_Color;
                Ai_Chan_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
                NojaOji_Btn.GetComponent<Image> ().color = on_Color;
                NojaOji_Btn.GetComponent<RectTransform> ().sizeDelta = big_Btn;
                None_Btn.GetComponent<Image> ().color = off_Color;
                None_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
            }else if (Gun_Type_Num == 3) {
                Lazer_Gun_Btn.GetComponent<Image> ().color = off_Color;
                Lazer_Gun_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
                Ai_Chan_Btn.GetComponent<Image> ().color = off_Color;
                Ai_Chan_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
                NojaOji_Btn.GetComponent<Image> ().color = off_Color;
                NojaOji_Btn.GetComponent<RectTransform> ().sizeDelta = small_Btn;
                None_Btn.GetComponent<Image> ().color = on_Color;
                None_Btn.GetComponent<RectTransform> ().sizeDelta = big_Btn;
            }
            // Saved once per change; a value outside 0 to 3 is still saved even though no button
            // is highlighted.
            SaveGame.Save<int>(key_Gun_Type,Gun_Type_Num);
            old_num = Gun_Type_Num;
        }
    }
    /// <summary>
    /// Each selector only sets the number and plays Select_SE; the buttons change on the next
    /// Update.
    /// </summary>
    public void Lazer_Gun () {
        Gun_Type_Num = 0;
        // Plays the AudioSource that GetComponent finds on Select_SE's GameObject.
        Select_SE.GetComponent<AudioSource>().Play();
    }

    public void Ai_Chan () {
        Gun_Type_Num = 1;
        Select_SE.GetComponent<AudioSource>().Play();
    }

    public void NojaOji () {
        Gun_Type_Num = 2;
        Select_SE.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Value 3 also selects the needle cursor in "MainScene" through Exe_awake.SetCursorMetod.
    /// </summary>
    public void Kagamine_Ren () {
        Gun_Type_Num = 3;
        Select_SE.GetComponent<AudioSource>().Play();
    }
}

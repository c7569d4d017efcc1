/*
 * Lets the player choose between "Limited" and "Infinity" bullet modes with two buttons. The
 * choice is kept in the static BulletMode for other scripts to read and is saved under the
 * "bullet" key. Start restores it. Each click handler shows the chosen button in full colour at
 * 85×85, greys and shrinks the other to 75×75, then saves and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;

public class BulletBtn : MonoBehaviour
{
    private Color onColor;
    private Color offColor;

    private Vector2 big_Btn;
    private Vector2 small_Btn;

    public static string BulletMode;

    string key = "bullet";

    [SerializeField] private Image limitedBtn;
    [SerializeField] private Image infinityBtn;

    [SerializeField] private RectTransform limitedBtnRect;
    [SerializeField] private RectTransform infinityBtnRect;

    [SerializeField] private AudioSource selectSE;

    private void Start()
    {
        onColor = new Color(1, 1, 1);
        offColor = new Color(0.5f, 0.5f, 0.5f);
        big_Btn = new Vector2(85, 85);
        small_Btn = new Vector2(75, 75);

        // Without saved data the mode falls back to "Limited". A saved string matching neither
        // branch below leaves both buttons as laid out in the scene.
        BulletMode = SaveGame.Load<string>(key, "Limited");

        if(BulletMode == "Limited")
        {
            limitedBtn.color = onColor;
            infinityBtn.color = offColor;
            limitedBtnRect.sizeDelta = big_Btn;
            infinityBtnRect.sizeDelta = small_Btn;
        }

        else if(BulletMode == "Infinity")
        {
            limitedBtn.color = offColor;
            infinityBtn.color = onColor;
            limitedBtnRect.sizeDelta = small_Btn;
            infinityBtnRect.sizeDelta = big_Btn;
        }
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Saves the same strings that Start compares against, so the text here and there must match
    /// exactly.
    /// </summary>
    public void ClickedLimitedBtn()
    {
        limitedBtn.color = onColor;
        infinityBtn.color = offColor;
        limitedBtnRect.sizeDelta = big_Btn;
        infinityBtnRect.sizeDelta = small_Btn;
        BulletMode = "Limited";
        SaveGame.Save<string>(key, "Limited");
        selectSE.Play();
    }

    public void ClickedInfinityBtn()
    {
        limitedBtn.color = offColor;
        infinityBtn.color = onColor;
        limitedBtnRect.sizeDelta = small_Btn;
        infinityBtnRect.sizeDelta = big_Btn;
        BulletMode = "Infinity";
        SaveGame.Save<string>(key, "Infinity");
        selectSE.Play();
    }
}

/*
 * Keeps a two-way choice between Coin and Balloon targets, stored under the save key "target" and
 * mirrored in the static TargetName. Awake restores the saved choice and each click handler sets a
 * new one. Both paths enlarge and brighten the chosen button, shrink and dim the other, and show
 * the cover image only for Balloon.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetBtn : MonoBehaviour
{
    string key = "target";  //  saveのキー
    [SerializeField]
    Image coinBtn;
    [SerializeField]
    Image balloonBtn;
    [SerializeField]
    Image coverImage;   //カバー線
    [SerializeField]
    RectTransform coinBtnRect;
    [SerializeField]
    RectTransform balloonBtnRect;
    [SerializeField]
    AudioSource selectSE;

    Color onColor;
    Color offColor;
    Vector2 big_Btn;
    Vector2 small_Btn;

    /// <summary>
    /// Static, so it can be read without a reference to this component.
    /// </summary>
    public static string TargetName;

    void Awake()
    {
        this.onColor = new Color(1f, 1f, 1f);
        this.offColor = new Color(0.5f, 0.5f, 0.5f);
        this.big_Btn = new Vector2(85f, 85f);
        this.small_Btn = new Vector2(75f, 75f);
        // Runs in Awake, so TargetName is set before any Start. With no saved value it falls back
        // to Coin, and a saved string that is neither name leaves the images as set in the
        // inspector.
        TargetName = BayatGames.SaveGameFree.SaveGame.Load<string>(key, "Coin");
        //コイン撃墜がONの場合
        if (TargetName == "Coin")
        {
            this.coinBtn.color = this.onColor;
            this.balloonBtn.color = this.offColor;
            this.coinBtnRect.sizeDelta = this.big_Btn;
            this.balloonBtnRect.sizeDelta = this.small_Btn;
            this.coverImage.enabled = false;
        }
        //バルーン撃墜がONの場合
        else if (TargetName == "Balloon")
        {
            this.coinBtn.color = this.offColor;
            this.balloonBtn.color = this.onColor;
            this.coinBtnRect.sizeDelta = this.small_Btn;
            this.balloonBtnRect.sizeDelta = this.big_Btn;
            this.coverImage.enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //コインボタンが押されたとき
    public void ClickedCoinBtn()
    {
        this.coinBtn.color = this.onColor;
        this.balloonBtn.color = this.offColor;
        this.coinBtnRect.sizeDelta = this.big_Btn;
        this.balloonBtnRect.sizeDelta = this.small_Btn;
        TargetName = "Coin";
        // Saved on every click, so the next Awake restores it.
        BayatGames.SaveGameFree.SaveGame.Save(this.key, TargetName);
        this.selectSE.Play();
        this.coverImage.enabled = false;
    }

    //バルーンボタンが押されたとき
    public void ClickedBalloonBtn()
    {
        this.coinBtn.color = this.offColor;
        this.balloonBtn.color = this.onColor;
        this.coinBtnRect.sizeDelta = this.small_Btn;
        this.balloonBtnRect.sizeDelta = this.big_Btn;
        TargetName = "Balloon";
        BayatGames.SaveGameFree.SaveGame.Save(this.key, TargetName);
        this.selectSE.Play();
        this.coverImage.enabled = true;
    }
}

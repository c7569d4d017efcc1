/*
 * Turns a row of buttons into an enemy-speed selector. Awake caches each button object's Button
 * and Image before Start adds the click listeners. On every press the handler looks up the scene's
 * Asteroid_PropatyDate, sets its speed, then tints the pressed button white and the others gray.
 */
using UnityEngine;
using UnityEngine.UI;


public class EnemySpeedInterface : MonoBehaviour
{
    [SerializeField] private GameObject[] EnemySpeed_ButtonObjects;//敵のスピードを変更するために使用するボタン
    private Button[] buttons;

    private Image[] buttonImages;//ボタンデザインを変更するために使用する。

    Asteroid_PropatyDate asteroid_PropatyDate;
    void Awake()
    {
        Set_Button();
        Set_Image();
    }

    void Start()
    {
        AddButtonEvent();
    }

    private void Set_Button()
    {
        buttons = new Button[EnemySpeed_ButtonObjects.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = EnemySpeed_ButtonObjects[i].GetComponent<Button>();
        }
    }

    private void Set_Image()
    {
        buttonImages = new Image[EnemySpeed_ButtonObjects.Length];
        for (int i = 0; i < buttonImages.Length; i++)
        {
            buttonImages[i] = EnemySpeed_ButtonObjects[i].GetComponent<Image>();
        }
    }

    private void AddButtonEvent()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // Per-iteration copy so each lambda captures its own index rather than the loop
            // variable's last value.
            int number = i;
            buttons[i].onClick.AddListener(() =>
            {
                // Button i maps to the Speed whose underlying value is i, e.g. the second button
                // gives value 1; Enum.ToObject does not check that such a member is defined.
                Asteroid_PropatyDate.Speed setSpeed =
                    (Asteroid_PropatyDate.Speed)System.Enum.ToObject(typeof(Asteroid_PropatyDate.Speed), number);
                SpeedButtonEvent(setSpeed);
            });
        }
    }

    public void SpeedButtonEvent(Asteroid_PropatyDate.Speed speed)
    {
        asteroid_PropatyDate = FindObjectOfType<Asteroid_PropatyDate>();
        asteroid_PropatyDate.SetEnemySpeed(speed);
        // The same integer value indexes the images, which keeps the highlight on the pressed
        // button.
        ButtonColorChange(buttonImages[(int)speed]);
    }

    private Color On_Color { get; } = Color.white;

    private Color Off_Color { get; } = Color.gray;

    private void ButtonColorChange(Image activebutton_image)
    {
        for (int i = 0; i < buttonImages.Length; i++)
        {
            if (buttonImages[i] == activebutton_image)
            {
                buttonImages[i].color = On_Color;
            }
            else
            {
                buttonImages[i].color = Off_Color;
            }
        }
    }
}

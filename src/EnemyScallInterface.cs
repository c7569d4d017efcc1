/*
 * Turns a row of buttons into a target-size selector. Awake caches each button object's Button and
 * Image, so both arrays exist before Start adds the click listeners; button i selects the i-th of
 * S, M and L. A click looks up the scene's Asteroid_PropatyDate, passes it the size, then tints
 * the pressed button white and the rest gray.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyScallInterface : MonoBehaviour
{
    [SerializeField] private GameObject[] EnemySize_ButtonObjects;//ボールサイズの変更するために使用するボタン

    private Button[] button_TargetSize;

    private Image[] buttonImages;//スイッチのデザイン変更に使用する


    Asteroid_PropatyDate asteroid_PropatyDate;
    void Awake()
    {
        Set_Buttons();
        Set_Images();
    }

    void Start()
    {
        AddEventforButton();
    }
    private void Set_Buttons()
    {
        button_TargetSize = new Button[EnemySize_ButtonObjects.Length];
        for (int i = 0; i < button_TargetSize.Length; i++)
        {
            button_TargetSize[i] = EnemySize_ButtonObjects[i].GetComponent<Button>();
        }
    }

    private void Set_Images()
    {
        buttonImages = new Image[EnemySize_ButtonObjects.Length];
        for (int i = 0; i < buttonImages.Length; i++)
        {
            buttonImages[i] = EnemySize_ButtonObjects[i].GetComponent<Image>();
        }
    }

    private void AddEventforButton()
    {
        Asteroid_PropatyDate.Size[] sizes =
        {
            Asteroid_PropatyDate.Size.S,
            Asteroid_PropatyDate.Size.M,
            Asteroid_PropatyDate.Size.L
        };

        for (int i = 0; i < button_TargetSize.Length; i++)
        {
            // Copied per iteration so each listener keeps its own index; capturing i would give
            // every listener the final loop value.
            int number = i;
            button_TargetSize[i].onClick.AddListener(() => { ScallButtonEvent(sizes[number]); });
        }
    }

    public void ScallButtonEvent(Asteroid_PropatyDate.Size size)
    {
        asteroid_PropatyDate = FindObjectOfType<Asteroid_PropatyDate>();
        asteroid_PropatyDate.SetTargetSize(size);
        // The highlighted image is picked by the size's integer value, so this relies on that
        // value matching the button's position in the array.
        ButtonColorChange(buttonImages[(int)size]);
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

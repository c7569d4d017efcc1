using UnityEngine;
using UnityEngine.UI;

public class Text_Enabled : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The text shows only while the magazine is empty and no reload is running; every other
        // state hides it.
        if (Bullet_Set.bullet_num == 0 && Game_Manager.Reloading == false)
        {
            this.GetComponent<Text>().enabled = true;
        }
        else if (Bullet_Set.bullet_num != 0 || Game_Manager.Reloading == true)
        {
            this.GetComponent<Text>().enabled = false;
        }
    }
}

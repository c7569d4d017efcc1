/*
 * In drop-down mode 1, spawns at start a row of 26 Wall pieces spaced 1.6 along x, from x -16.76
 * to 23.24, and a column of 34 Floor pieces stepping down 1.51 along y from 9.07, all at z = 6.
 */
using UnityEngine;

public class Create_Floor : MonoBehaviour
{
    public GameObject Floor;
    public GameObject Wall;
    void Start()
    {

        if (Mode_Drop_Down.Mode == 1)
        {
            for (int i = 0; i <= 25; i++)
            {
                Instantiate(Wall, new Vector3(i * 1.6f - 16.76f, 3.2f, 6f), Quaternion.identity);
            }

            for (int i = 0; i <= 33; i++)
            {
                Instantiate(Floor, new Vector3(0, -i * 1.51f + 9.07f, 6f), Quaternion.identity);
            }
        }



    }

    // Update is called once per frame
    void Update()
    {

    }
}

using UnityEngine;

public class Box : MonoBehaviour
{
    public GameObject boxPrefab;


    /// <summary>
    /// Static flag shared by every Box. The first instance to act on it clears it.
    /// </summary>
    public static bool createBox;
    public int counterBox = 0;
    public GameObject[] arrayBox;

    // Use this for initialization
    void Start()
    {
        // Слоты на 5 коробок ( массив )
        arrayBox = new GameObject[5];
    }

    // Update is called once per frame
    void Update()
    {
        if (createBox)
        {
            counterBox++;
            // On the sixth request counterBox resets to 0 while createBox stays true, so the next
            // frame reuses slot 0 and replaces the oldest box.
            if (counterBox <= 5)
            {
                // Уничтожить прошлую коробку
                if (arrayBox[counterBox - 1] != null)
                {
                    Destroy(arrayBox[counterBox - 1].gameObject);
                }
                // Создать коробку наверху 
                Vector3 position = transform.position;
                Vector3 spawnPosition = new Vector3(position.x, position.y + 1f, position.z);
                GameObject box = Instantiate(boxPrefab, spawnPosition, Quaternion.identity);


                arrayBox[counterBox - 1] = box;

                // Сброс скрипта до false
                createBox = false;
            }
            else
            {
                counterBox = 0;
            }
        }
    }
}

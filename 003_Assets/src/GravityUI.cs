using UnityEngine;
using UnityEngine.UI;

public class GravityUI : MonoBehaviour
{

    // Таймер кнопки использования
    public float timer;
    // Шкала изменения счетчика времени
    float timerMax;
    // Таймер кнопки охлождения
    public float cooldown = 0;

    /// <summary>
    /// Idle when both are false. OffGravity starts the timer, timer end starts a 3 s cooldown, and
    /// cooldown end returns to idle.
    /// </summary>
    bool gate_timer = false;
    bool gate_cooldown = false;

    public Image progressBar;
    public Text numberOfSec;

    public GameObject label;

    // id - время
    int id_timer = 1;// 1 - 5 sec // 2 - 10 sec // 3 - 15 sec

    // Use this for initialization
    void Start()
    {
        // 5 s matches id_timer 1.
        timer = 5;
        timerMax = 5;// = timer
    }

    // Update is called once per frame
    void Update()
    {
        if (gate_timer)
        {
            // Использование при нажатии (на кнопку)
            timer -= Time.deltaTime;

            // Таймер = 0
            if (timer <= 0)
            {
                timer = 0;
                cooldown = 3f;

                gate_timer = false;
                gate_cooldown = true;
                // Смена защита - меняется цвет полоски ( прогресса )
                progressBar.color = new Color(0f, 0f, 1f, 1f);

                label.SetActive(false);
                // Physics.gravity is global, so this restores the heavier pull on every rigidbody
                // in the scene.
                Physics.gravity = new Vector3(0, -21, 0);
            }
            progressBar.fillAmount = timer / timerMax;// Отображаем время в полоске прогресса
        }
        // Откат
        if (gate_cooldown)
        {
            cooldown -= Time.deltaTime;

            if (cooldown <= 0)
            {
                gate_cooldown = false;
                // Each use lengthens the next one: 5, 10, 15, then back to 5 s.
                id_timer++;

                if (id_timer >= 4)
                {
                    id_timer = 1;
                }
                switch (id_timer)
                {
                    case 1: timer = 5;break;
                    case 2: timer = 10;break;
                    case 3: timer = 15;break;
                }
                numberOfSec.text = timer + "";

                timerMax = timer;
                progressBar.color = new Color(1f, 0f, 0f, 1f);
            }
            // The bar refills over the cooldown, e.g. 1.5 s left of 3 shows half.
            progressBar.fillAmount = 1 - cooldown / 3f;
        }
    }

    // Вызывается при нажатии
    public void OffGravity()
    {
        // при нажатии
        if (!gate_timer && !gate_cooldown)
        {
            gate_timer = true;

            label.SetActive(true);
            // Stays at -6 for the whole timer. It cannot be cut short because the gates block new
            // presses.
            Physics.gravity = new Vector3(0, -6, 0);
        }

    }
}

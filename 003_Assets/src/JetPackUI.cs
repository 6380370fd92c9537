using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JetPackUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    // Таймер кнопки использования
    public float timer;
    // Шкала изменения счетчика времени
    float timerMax;
    // Таймер кнопки охлождения
    public float cooldown = 0;

    /// <summary>
    /// Idle when both are false. Holding the button runs the timer, and running out starts a 3 s
    /// cooldown.
    /// </summary>
    bool gate_timer = false;
    bool gate_cooldown = false;

    public Image progressBar;
    public Text numberOfSec;

    // id - время
    int id_timer = 1;// 1 - 5 sec // 2 - 10 sec // 3 - 15 sec

    // Use this for initialization
    void Start()
    {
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

            // Таймер > 0 , Работаем
            if (timer > 0)
            {
                // Set every frame while held, so JetPack keeps thrusting until release or timeout.
                JetPack.use = true;
            }
            // Таймер = 0 , перестаем работать 
            else
            {
                timer = 0;
                // Cooldown starts only if the timer runs out while the button is held.
                cooldown = 3f;

                gate_timer = false;
                JetPack.use = false;

                gate_cooldown = true;
                progressBar.color = new Color(0f, 0f, 1f, 1f);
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
                // Each full use lengthens the next one: 5, 10, 15, then back to 5 s.
                id_timer++;

                if (id_timer >= 4)
                {
                    id_timer = 1;
                }
                switch (id_timer)
                {
                    case 1: timer = 5; break;
                    case 2: timer = 10; break;
                    case 3: timer = 15; break;
                }
                numberOfSec.text = timer + "";

                timerMax = timer;
                progressBar.color = new Color(1f, 0f, 0f, 1f);
            }
            // e.g. 1.5 s of 3 left shows the bar half full.
            progressBar.fillAmount = 1 - cooldown / 3f;
        }
    }

    // Вызывается при нажатии
    public void OnPointerDown(PointerEventData eventData)
    {
        // при нажатии
        if (!gate_cooldown)
            gate_timer = true;
    }

    // Вызывается при отпускании
    public void OnPointerUp(PointerEventData eventData)
    {
        // Перестать использовать джет пак
        gate_timer = false;
        // Releasing pauses the timer without resetting it, so the next press resumes the remaining
        // time.
        JetPack.use = false;
    }

}

/*
 * Counts presses on the label, showing "(max)" once the count reaches 5, and each press sets
 * Box.createBox so Box spawns one box.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxUI : MonoBehaviour {

    public Text counter;
    int numBox = 0;

    public void CreateBox()
    {
        numBox++;
        counter.text = "Box - " + numBox;

        if (numBox >= 5)
        {
            numBox = 5;
            counter.text = "Box - " + numBox + " (max)";
        }
        // Команда для скрипта на создания 1 коробки
        Box.createBox = true;
    }
}

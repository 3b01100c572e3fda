/*
 * Each frame, parses the input field as a double and shows its short scale string, leaving the
 * output untouched when parsing fails.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShortScaleExample : MonoBehaviour
{

    public InputField inputTarget;
    double inputValue;
    public Text outputTarget;

    void Update()
    {
        //display the string value
        if (!double.TryParse(inputTarget.text, out inputValue))
            return;
        outputTarget.text = ShortScaleString.parseDouble(inputValue, 1, 1000, true);

    }

}

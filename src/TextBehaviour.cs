/*
 * Shows slider values in text labels. At start, a label whose object name is in the
 * label-to-slider map copies the value of the slider with the mapped name. SetSliderValue lets any
 * slider rewrite the label later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextBehaviour : MonoBehaviour {


    private readonly Dictionary<string, string> _textToSlider;

    public TextBehaviour() {
        _textToSlider = new Dictionary<string, string>
        {
            { "TextRows", "SliderRows" },
            { "TextColumns", "SliderColumns" }
        };
    }
	// Use this for initialization
	void Start () {
        Text textComponent = GetComponent<Text>();
        string name = gameObject.name;
        string sname;

        // Labels with names outside the map keep their text unchanged.
        if (!_textToSlider.TryGetValue(name, out sname)) {
            return;
        }

        GameObject slider = GameObject.Find(sname);
        textComponent.text =  slider.GetComponent<Slider>().value.ToString();

    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Uses the slider that is passed in rather than the name map.
    /// </summary>
    public void SetSliderValue(Slider slider) {
        var textComponent = GetComponent<Text>();

        textComponent.text = slider.value.ToString();
    }
}

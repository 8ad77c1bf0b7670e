/*
 * Loads the Roboto-Medium font from Resources at Start and sets it as this label's true-type font.
 */
using UnityEngine;

public class Award_Font : MonoBehaviour {
    UILabel label;
    Font _font;
	void Start () {
        label = gameObject.GetComponent<UILabel>();
        _font = Resources.Load <Font>("Fonts/Roboto-Medium");
        label.trueTypeFont = _font;
    }
}

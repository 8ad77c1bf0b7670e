/*
 * One name and value row in a property list. UpdateLabel sets both labels, shrinks the name when
 * name, gap and value are wider than the row limit, and places the value right after the name. The
 * plain value is kept so AddPoint and AddLogic can show a colored change next to it without
 * stacking earlier changes.
 */
using UnityEngine;

public class Item_PropertyItem : MonoBehaviour
{
    public UILabel prop_nameLabel;
    public UILabel valueLabel;
    /// <summary>
    /// Plain value from the last UpdateLabel, the base for every change text.
    /// </summary>
    string temp_value = string.Empty;
    public int horizontal_size = 0;
    const int MAX_SIZE = 332;
    const int GAP = 4;

    public void UpdateLabel(string name, string value)
    {
        gameObject.SetActive(true);
        prop_nameLabel.text = name;
        temp_value = value;
        valueLabel.text = value;
        // A width of zero or less falls back to 332.
        if(horizontal_size <= 0)
        {
            horizontal_size = MAX_SIZE;
        }
        // Example: name 250 wide, value 100, gap 4 gives 354, over 332, so the name is shrunk into
        // 332 - 100 - 4 = 228.
        if ((prop_nameLabel.width + GAP + valueLabel.width) > horizontal_size)
        {
            prop_nameLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            prop_nameLabel.SetDimensions(horizontal_size - valueLabel.width - GAP, prop_nameLabel.height);
        }
        else
        {
            prop_nameLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
        }
        valueLabel.transform.localPosition = new Vector2(prop_nameLabel.width + GAP, valueLabel.transform.localPosition.y);
    }

    /// <summary>
    /// 특정 속성 포인트만 업데이트
    /// </summary>
    public void AddPoint(int point)
    {
        string changeText;
        // Negative changes are red and carry their own minus sign; zero and positive ones are
        // green with a plus, e.g. 5 shows as +5.
        if (point < 0)
            changeText = string.Format("[F22613]{0}[-]", point);
        else
            changeText = string.Format("[54CA58]+{0}[-]", point);
        valueLabel.text = string.Format("{0}[FFFFFF] ({1})[-]", temp_value, changeText);
    }

    /// <summary>
    /// 특정 속성 포인트만 업데이트
    /// </summary>
    public void AddLogic(int point, string format)
    {
        string changeText;
        if (point < 0)
            changeText = string.Format("[F22613]{0}[-]", point);
        else
            changeText = string.Format("[54CA58]+{0}[-]", point);
        // The format receives the plain value as {0} and the colored change as {1}.
        valueLabel.text = string.Format(format, temp_value, changeText);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }
}

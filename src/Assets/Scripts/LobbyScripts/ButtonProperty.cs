/*
 * Spare data slots that other code can attach to a button object.
 */
using UnityEngine;

public class ButtonProperty : MonoBehaviour 
{
    public object property;
	public object subProperty;
	public string optionText;
	public int optionNumber;
	public long optionLongNumber;
}

/// <summary>
/// Named mask positions; the nine members take the implicit values 0 to 8 in declaration order.
/// </summary>
public enum MaskPosition
{
	Dictionary,
	Frame,
	MailBox,
	MainCharacter,
	PopUp,
	Record,
	Revival,
	SelectCharacter1,
	Upgrade
}

/// <summary>
/// Named mask scales; the eight members take the implicit values 0 to 7 in declaration order.
/// </summary>
public enum MaskScale
{
	Frame,
	LargeButton,
	MailBox,
	MiddleButton,
	PopUp,
	Profile,
	Record,
	SmallButton
}

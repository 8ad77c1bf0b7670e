public enum InteractDirection
{
	RIGHT
}

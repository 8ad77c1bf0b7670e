namespace Host
{
	// Unity's part: a prefab's label whose text is a game text key, shown in the game's language each time the label
	// is shown (a label the game's code never writes, such as a weapon type's name in the mastery tooltip).
	public class TextKey : UnityEngine.MonoBehaviour
	{
		public string key;

		void OnEnable()
		{
			GetComponent<UILabel>().text = LocalizationDB.Dynamic(key);
		}
	}
}

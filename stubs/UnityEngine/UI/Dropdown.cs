// Stand-in for UnityEngine.UI.Dropdown (Unity engine UI): its options and the chosen index.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Dropdown : MonoBehaviour
	{
		public class OptionData
		{
			public string text;
		}

		public List<OptionData> options = new List<OptionData>();
		public int value;

		public void ClearOptions()
		{
			options.Clear();
			value = 0;
		}
	}
}

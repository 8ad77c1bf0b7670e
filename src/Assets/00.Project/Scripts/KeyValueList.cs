using System.Collections;

/// <summary>
/// 요청 본문: 키, 값, 키, 값 ... 순서로 받는다.
/// </summary>
public class KeyValueList
{
	private readonly object[] _keyValues;

	public KeyValueList(params object[] keyValues)
	{
		_keyValues = keyValues;
	}

	public Hashtable ToHashtable()
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < _keyValues.Length; i += 2)
			table[_keyValues[i]] = _keyValues[i + 1];
		return table;
	}
}

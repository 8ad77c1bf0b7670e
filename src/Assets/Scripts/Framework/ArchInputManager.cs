/*
 * Maps each ArchActionCode action to a set of key and axis bindings read from a text setting, and
 * reports pressed, edge and axis state for each action. On awake the singleton takes the setting
 * text from PlayerPrefs, falling back to the StreamingAssets base file. ParseSettingFile turns
 * each line into an ArchInputInternal through ReadKeyParam. Update then polls every bound action
 * once per frame, so what GetInput returns reflects the manager's last Update. Actions with no
 * entry get a shared empty input whose pressed and axis values stay false and zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;


public class ArchInputManager : SingletonMonoBehaviour<ArchInputManager>
{
	/// <summary>
	/// Only actions named in the parsed setting get entries. Update skips null values, which
	/// ClearKeySetting inserts for every enum member.
	/// </summary>
	private Dictionary<ArchActionCode, ArchInputInternal> keys = new Dictionary<ArchActionCode, ArchInputManager.ArchInputInternal>();

	private readonly ArchInputInternal NULL_INPUT = new ArchInputInternal();
	/// <summary>
	/// Holds the name of every KeyCode member. ReadKeyParam checks membership first, so Enum.Parse
	/// only sees existing names and any other name is tried as an input axis.
	/// </summary>
	private List<string> cachedCode = new List<string>(Enum.GetNames(typeof(KeyCode)));

	private bool inited;

	protected override void OnAwakeSingleton()
	{
		GameObject.DontDestroyOnLoad(this);
		LoadSettingFile("keySetting");
	}

	void Update()
	{
		if (inited)
		{
			foreach(var item in keys)
			{
				if(item.Value != null)
				{
					item.Value.Update();
				}
			}
		}
	}

	/// <summary>
	/// After this, GetInput finds every action but returns null for it instead of NULL_INPUT.
	/// </summary>
	private void ClearKeySetting()
	{
		keys.Clear();

		var codes = Enum.GetValues(typeof(ArchActionCode));
		for (int i = 0; i < codes.Length; ++i)
		{
			keys.Add((ArchActionCode)(codes.GetValue(i)), null);
		}
	}

	public void LoadSettingFile(string key)
	{
		// The base file is read on every load, even when PlayerPrefs already holds a setting,
		// because it is also the text restored after a parse failure.
		TextReader ss_reader = new StreamReader(Application.streamingAssetsPath + "/BaseKeySetting.dat");
		string baseSettingFile = ss_reader.ReadToEnd();

		string settingFile = PlayerPrefs.GetString(key, baseSettingFile);

		if (!string.IsNullOrEmpty(settingFile))
		{
			// On failure, bindings parsed before the bad line stay in keys. The base text is saved
			// for the next load but is not parsed now, and inited still becomes true.
			if (!ParseSettingFile(settingFile))
			{
				AcLogger.LogError("failed");
				PlayerPrefs.SetString(key, baseSettingFile);
			}

			inited = true;
		}
		else
		{
			AcLogger.LogError("[ArchInputManager.LoadSettingFileFromPlayerPrefs] setting file is not exist");
			inited = false;
		}
	}

	public ArchInput GetInput(ArchActionCode archActionCode)
	{
		if (keys.ContainsKey(archActionCode))
		{
			return keys[archActionCode];
		}

		return NULL_INPUT;
	}
	/// <summary>
	/// Lines look like Action=Binding,Binding, and anything after // is ignored. Lines without
	/// exactly one '=' are skipped. An Action name that is not an ArchActionCode member makes
	/// Enum.Parse throw, which stops parsing and returns false. A later line for the same action
	/// replaces the earlier binding.
	/// </summary>
	public bool ParseSettingFile(string settingFile)
	{
		MemoryStream stream = new MemoryStream();

		StreamWriter writer = new StreamWriter(stream);
		writer.Write(settingFile);
		writer.Flush();

		stream.Position = 0;
		using (var reader = new StreamReader(stream))
		{
			while (reader.Peek() >= 0)
			{
				var parseLine = reader.ReadLine().Split(new string[] { "//" }, StringSplitOptions.None);

				var keyList = parseLine[0].Split('=');

				if (keyList.Length == 2)
				{
					try
					{
						var key = (ArchActionCode)Enum.Parse(typeof(ArchActionCode), keyList[0]);
						keys[key] = ReadKeyParam(keyList[1]);
					}
					catch
					{
						return false;
					}
				}
			}
		}

		return true;
	}


	/// <summary>
	/// Each trimmed comma-separated token may start with + or -, which sets the sign and is
	/// stripped. For example, "+Horizontal, Space" yields a positive-only axis unit for Horizontal
	/// and a plain key unit for Space. Empty tokens are dropped without error, as are names that
	/// are neither KeyCode members nor axes accepted by Input.GetAxis.
	/// </summary>
	private ArchInputInternal ReadKeyParam(string strParam)
	{
		var result = new ArchInputInternal();

		var keyInput = strParam.Split(',');

		foreach (var item in keyInput)
		{
			var keyCode = item.Trim();
			if (!string.IsNullOrEmpty(keyCode))
			{
				AxiType axiTpe = GetAxiType(keyCode[0]);

				if (axiTpe != AxiType.NORMAL)
				{
					keyCode = keyCode.Substring(1);
				}

				if (cachedCode.Contains(keyCode))
				{
					KeyCode convKeyCode = (KeyCode)Enum.Parse(typeof(KeyCode), keyCode);
					result.BindKey(convKeyCode, axiTpe);
				}
				else
				{
					try
					{
						// Used only as a probe. Unity's Input.GetAxis throws for an undefined
						// axis, which lands in the empty catch and drops the token.
						Input.GetAxis(keyCode);

						result.BindKey(keyCode, axiTpe);
					}
					catch
					{

					}
				}
			}
		}

		return result;
	}

	private string ConvertJoystickIndex(string keyName)
	{
		if (keyName.Contains("JoystickButton"))
		{
			// Reads the one character after the 14-character "JoystickButton" prefix. Only the
			// digits shown are remapped; any other name comes back unchanged.
			int convString = Convert.ToInt32(keyName.Substring(14, 1));



			switch (convString)
			{
				case 0:
					return "JoystickButton16";
				case 1:
					return "JoystickButton17";
				case 2:
					return "JoystickButton18";
				case 3:
					return "JoystickButton19";
				case 4:
					return "JoystickButton13";
				case 5:
					return "JoystickButton14";
				case 6:
					return "JoystickButton10";
				case 7:
					return "JoystickButton9";
				case 8:
					return "JoystickButton11";
				case 9:
					return "JoystickButton12";
			}
		}

		return keyName;
	}

	private enum AxiType
	{
		NORMAL = 0,
		INC = 1,
		DEC = -1,
	}
	AxiType GetAxiType(char axi)
	{
		switch (axi)
		{
			case '+':
				return AxiType.INC;
			case '-':
				return AxiType.DEC;
		}

		return AxiType.NORMAL;
	}
	private class ArchInputInternal : ArchInput
	{
		interface ArchInputUnit
		{
			string GetKeyCode();
			float GetAxi();
			bool isPressed { get; }
		}

		class ArchKeyUnit : ArchInputUnit
		{
			private KeyCode keyCode;
			private AxiType axiType;

			public ArchKeyUnit(KeyCode keyCode, AxiType axiType = AxiType.NORMAL)
			{
				this.keyCode = keyCode;
				this.axiType = axiType;
			}

			public string GetKeyCode()
			{
				return keyCode.ToString();
			}

			public float GetAxi()
			{
				// A held NORMAL key adds 0 to the axis, so it only affects pressed state. Held +
				// and - keys add 1 and -1.
				if(WinInput.GetKey(keyCode))
				{
					return (int)axiType;
				}

				return 0.0f;
			}
			
			public bool isPressed { get { return WinInput.GetKey(keyCode); } }
		}
		
		class ArchAxiUnit : ArchInputUnit
		{
			private string axiKey;
			private AxiType axiType;

			public ArchAxiUnit(string axiKey, AxiType axiType = AxiType.NORMAL)
			{
				this.axiKey = axiKey;
				this.axiType = axiType;
			}

			public float GetAxi()
			{
				var value = Input.GetAxis(axiKey);
				switch (axiType)
				{
					case AxiType.INC:
						return Mathf.Clamp01(value);
					case AxiType.DEC:
						return Mathf.Clamp(value, -1.0f, 0.0f);
					default:
						return value;
				}
			}

			public string GetKeyCode()
			{
				return axiKey;
			}

			public bool isPressed
			{
				get
				{
					var value = Input.GetAxis(axiKey);
					if(axiType == AxiType.NORMAL)
					{
						return Mathf.Abs(value) > 0.1f;
					}

					// Multiplying by the sign lets one threshold serve both directions. For DEC, a
					// value of -0.5 gives 0.5 and counts as pressed, while +0.5 gives -0.5 and
					// does not.
					return (value * (int)axiType) > 0.1f;
				}
			}
		}

		private List<ArchInputUnit> inputUnits;

		private bool preKeyState;
		private bool keyState;

		private float axi;

        private float time;

		public ArchInputInternal()
		{
			inputUnits = new List<ArchInputUnit>();
		}

		public List<string> GetKeyCodes()
		{
			var result = new List<string>();
			for(int i=0;i < inputUnits.Count;++i)
			{
				result.Add(inputUnits[i].GetKeyCode());
			}

			return result;
		}

		public void BindKey(KeyCode keyCode, AxiType axiType = AxiType.NORMAL)
		{
			inputUnits.Add(new ArchKeyUnit(keyCode, axiType));
		}

		public void BindKey(string axeCode, AxiType axiType = AxiType.NORMAL)
		{
			inputUnits.Add(new ArchAxiUnit(axeCode, axiType));
		}

		/// <summary>
		/// preKeyState keeps the previous call's state for edge detection, so this must run once
		/// per frame. Pressed state is the OR of all units. Axis values are summed and then
		/// clamped: a held + key and a held - key give 0, and two held + keys give 2, clamped to 1.
		/// </summary>
		public void Update()
		{
			preKeyState = keyState;
			keyState = false;

			for (int i = 0; i < inputUnits.Count; ++i)
			{
				keyState |= inputUnits[i].isPressed;
			}

			axi = 0.0f;
			for(int i = 0; i < inputUnits.Count; ++i)
			{
				axi += inputUnits[i].GetAxi();
			}
			
			axi = Mathf.Clamp(axi, -1.0f,1.0f);

			if(keyState)
			{
				time = Time.time;
			}
		}

		public float GetAxi()
		{
			return axi;
		}

		public bool isPressed
		{
			get
			{
				return keyState;
			}
		}

		/// <summary>
		/// True only for the single Update cycle in which the state went from released to pressed.
		/// </summary>
		public bool isKeyDown
		{
			get
			{
				return (preKeyState == false && keyState);
			}
		}

		public bool isKeyUp
		{
			get
			{
				return (preKeyState && keyState == false);
			}
		}

        /// <summary>
        /// True within three seconds of the last Update that saw any unit pressed. Because time
        /// starts at 0, it is also true during the first three seconds of play.
        /// </summary>
        public bool IsUsedRecently()
        {
            return (time + 3.0f > Time.time);
        }
    }
}

/*
 * Development menu that lists the .nani files in a story folder and a sample folder under
 * Application.dataPath in two dropdowns, and plays the chosen file through AglaiaStoryPlayer.
 * Awake binds the menu controls and fills the lists; both steps return early when
 * objectContainerMenu is unassigned. The episode buttons replace storyPath and rescan. The load
 * buttons set the script type and pass the chosen file name to PlayScript, which sets the player's
 * file name and asset path and, for localized stories, parses episode and stage numbers from the
 * name. The player reads Language, useLocalization, LOCALIZATION_FORMAT and those numbers back
 * from this instance.
 */
using AglaiaPass.Story;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class AglaiaStoryTool : SingletonMonoBehaviour<AglaiaStoryTool>
{
    public static AglaiaStoryTool inst => Instance;

    /// <summary>
    /// When unassigned, SetControl and SearchFolder do nothing, so no controls are bound and no
    /// lists are filled.
    /// </summary>
    public GameObject objectContainerMenu;

    public Camera cameraMain;

    public bool isDevTool = false;

    public bool useLocalization = false;

	public SupportLanguage Language = SupportLanguage.Korean;

	/// <summary>
	/// The episode buttons overwrite this, and SearchFolder and PlayScript read its current value.
	/// </summary>
	public string storyPath = "/AssetBundles/AglaiaStory/AglaiaStoryScript/Episode03";
	public readonly string SamplePath = "/AssetBundles/AglaiaStory/AglaiaStoryScript/Sample";
	public readonly string TexturePath = "/AssetBundles/AglaiaStory/AglaiaStoryTexture";
	public readonly string AtlasPath = "/AssetBundles/Atlas";

	/// <summary>
	/// AglaiaStoryPlayer formats this with the episode and stage numbers; for example, 3 and 5 give
	/// Apass/Desc/3/5.
	/// </summary>
	public readonly string LOCALIZATION_FORMAT = "Apass/Desc/{0}/{1}";

    public readonly string LOCAL_PATH_UI = "/AssetBundles/AglaiaStory/AglaiaStoryTexture";
    public readonly string LOCAL_PATH_BACKGROUND = "/AssetBundles/Background";
    public readonly string LOCAL_PATH_MONSTER = "/AssetBundles/Monster";
    public readonly string[] LOCAL_PATH_CHARACTER = { "/AssetBundles/Characters/Character", "/AssetBundles/Characters/Character_2", "/AssetBundles/Characters/Character_Pieces" };

	public enum ScriptType
    {
		None,
		Story,
		Sample,
		Max
    }

	public enum ResourceType
    {
		UI,
		Background,
		Monster,
		Character
	}

    /// <summary>
    /// Set by the load buttons; PlayScript uses it to choose the folder, and None or Max set no
    /// path.
    /// </summary>
    [HideInInspector]
    public ScriptType viewScriptType;

	List<string> listExampleFile = new List<string>();
    List<string> listStoryfile = new List<string>();


    /// <summary>
    /// These stay index-aligned with the dropdown options, so a dropdown value selects the matching
    /// file.
    /// </summary>
    List<FileInfo> listSampleFileInfo = new List<FileInfo>();
    List<FileInfo> listStoryFileInfo = new List<FileInfo>();

    /// <summary>
    /// Set by PlayScript; it stays zero unless a localized story name was parsed.
    /// </summary>
    [HideInInspector]
    public int EpisodeNumber;

    [HideInInspector]
    public int StageNumber;

    // DEV
    private Dropdown dropdownSampleList;
    private Dropdown dropdownStoryList;
    private Button buttonLoadStory;
    private Button buttonLoadSample;

    private Button buttonEp03;
    private Button buttonEp04;
    private Button buttonEp05;
    private Button buttonEp06;

    void Awake()
    {
        SetControl();
        SearchFolder();
    }

    /// <summary>
    /// DEV
    /// </summary>
    void SetControl()
    {
        if (null == objectContainerMenu)
            return;

        // Paths are relative to the menu container, and the results are used without null checks,
        // so every control must exist.
        dropdownSampleList = AcGameObject.FindComponent<Dropdown>(objectContainerMenu.transform, "Container_SampleList/Dropdown_SampleList");
        dropdownStoryList = AcGameObject.FindComponent<Dropdown>(objectContainerMenu.transform, "Container_StoryList/Dropdown_StoryList");
        buttonLoadStory = AcGameObject.FindComponent<Button>(objectContainerMenu.transform, "Container_Button/Load_Story");
        buttonLoadSample = AcGameObject.FindComponent<Button>(objectContainerMenu.transform, "Container_Button/Load_Sample");

        buttonEp03 = AcGameObject.FindComponent<Button>(objectContainerMenu.transform, "Container_StoryList/Button_Ep03");
        buttonEp04 = AcGameObject.FindComponent<Button>(objectContainerMenu.transform, "Container_StoryList/Button_Ep04");
        buttonEp05 = AcGameObject.FindComponent<Button>(objectContainerMenu.transform, "Container_StoryList/Button_Ep05");
        buttonEp06 = AcGameObject.FindComponent<Button>(objectContainerMenu.transform, "Container_StoryList/Button_Ep06");

        buttonLoadStory.onClick.AddListener(OnBtnLoadStory);
        buttonLoadSample.onClick.AddListener(OnBtnLoadSample);

        buttonEp03.onClick.AddListener(OnBtnEp_03);
        buttonEp04.onClick.AddListener(OnBtnEp_04);
        buttonEp05.onClick.AddListener(OnBtnEp_05);
        buttonEp06.onClick.AddListener(OnBtnEp_06);
    }

	void SearchFolder()
	{
		if (null == objectContainerMenu)
			return;

		// Application.dataPath plus a path that starts with /, for example
		// dataPath/AssetBundles/AglaiaStory/AglaiaStoryScript/Episode03.
		string path = Application.dataPath + storyPath;
		string samplePath = Application.dataPath + SamplePath;

		var dataStroy = new DirectoryInfo(path);
		var dataSample = new DirectoryInfo(samplePath);

		// 초기화
		dropdownStoryList.ClearOptions();
		dropdownSampleList.ClearOptions();

		// The lists are cleared along with the options, so each rescan leaves the lists and
		// dropdowns aligned.
		listSampleFileInfo.Clear();
		listStoryFileInfo.Clear();

		// Only the *.nani files directly inside each folder are listed; DirectoryInfo.GetFiles
		// throws when the folder does not exist.
		listSampleFileInfo.AddRange(dataSample.GetFiles("*.nani"));
		listStoryFileInfo.AddRange(dataStroy.GetFiles("*.nani"));

		for (var i = 0; i < listStoryFileInfo.Count; i++)
		{
			Dropdown.OptionData option = new Dropdown.OptionData();
			option.text = listStoryFileInfo[i].Name;
			dropdownStoryList.options.Add(option);
		}

		for (var i = 0; i < listSampleFileInfo.Count; i++)
		{
			Dropdown.OptionData option = new Dropdown.OptionData();
			option.text = listSampleFileInfo[i].Name;
			dropdownSampleList.options.Add(option);
		}
	}

	void PlayScript(string scriptFileName)
	{
		// Reset first, so a sample or an unlocalized story leaves both numbers at zero.
		EpisodeNumber = 0;
		StageNumber = 0;

		AglaiaStoryPlayer.inst.scriptFileName = scriptFileName;

		// 속성별 파일 경로 지정
		switch (viewScriptType)
		{
			case ScriptType.Story:
				if (useLocalization && !string.IsNullOrEmpty(scriptFileName))
				{
					// Takes characters 1–2 and 4–5 of the name; for example, E03_05.nani gives
					// "03" and "05", parsed as 3 and 5. A name shorter than six characters makes
					// ToCharArray throw, and non-digits make int.Parse throw.
					string episodeNumber = new string(scriptFileName.ToCharArray(1, 2));
					string stageNumber = new string(scriptFileName.ToCharArray(4, 2));

					EpisodeNumber = int.Parse(episodeNumber);
					StageNumber = int.Parse(stageNumber);
				}

				// The player gets a project-relative path such as
				// Assets/AssetBundles/AglaiaStory/AglaiaStoryScript/Episode03/E03_05.nani, while
				// SearchFolder scans the absolute folder.
				AglaiaStoryPlayer.inst.scriptFilePath = "Assets" + storyPath + "/" + scriptFileName;
				break;

			case ScriptType.Sample:
				AglaiaStoryPlayer.inst.scriptFilePath = "Assets" + SamplePath + "/" + scriptFileName;
				break;
		}

		AglaiaStoryPlayer.inst.PlayScript();
	}


    public void OnBtnLoadSample()
    {
        if (null == dropdownSampleList && null == listSampleFileInfo)
            return;
        
        // debug
        AcLogger.DebugBlue("==========[AglaiaStoryTool.OnBtnLoadSample] :" + dropdownSampleList.value);

        // Samples always play without localization, and the flag stays off for later story loads,
        // which never set it.
        useLocalization = false;

        viewScriptType = ScriptType.Sample;
        // The dropdown value is the index into the FileInfo list that SearchFolder built in the
        // same order.
        PlayScript(listSampleFileInfo[dropdownSampleList.value].Name);
    }

    public void OnBtnLoadStory()
    {
        if (null == dropdownStoryList && null == listStoryFileInfo)
            return;

        AcLogger.DebugBlue("==========[AglaiaStoryTool.OnBtnLoadStory] : " + dropdownStoryList.value);

        // Story loads keep whatever value useLocalization holds at the moment.
        viewScriptType = ScriptType.Story;
        PlayScript(listStoryFileInfo[dropdownStoryList.value].Name);
    }

	public void OnBtnEp_03()
	{
		// Each episode button replaces the story folder and rebuilds both dropdowns from disk.
		storyPath = "/AssetBundles/AglaiaStory/AglaiaStoryScript/Episode03";
		SearchFolder();

		AcLogger.DebugBlue("==========[AglaiaStoryTool.OnBtnEp_03]");
	}

	public void OnBtnEp_04()
	{
		storyPath = "/AssetBundles/AglaiaStory/AglaiaStoryScript/Episode04";
		SearchFolder();

		AcLogger.DebugBlue("==========[AglaiaStoryTool.OnBtnEp_04]");
	}

	public void OnBtnEp_05()
	{
		storyPath = "/AssetBundles/AglaiaStory/AglaiaStoryScript/Episode05";
		SearchFolder();

		AcLogger.DebugBlue("==========[AglaiaStoryTool.OnBtnEp_05]");
	}

	public void OnBtnEp_06()
	{
		storyPath = "/AssetBundles/AglaiaStory/AglaiaStoryScript/Episode06";
		SearchFolder();

		AcLogger.DebugBlue("==========[AglaiaStoryTool.OnBtnEp_06]");
	}

    public Texture LocalTextureLoad(string resourcename)
    {
        if (isDevTool == false)
            return null;

        return null;
    }

    public Texture LocalAtlasLoad(string atlasname)
    {
        if (isDevTool == false)
            return null;

        return null;
    }


    public Texture LocalAppearanceLoad(string type, string name)
    {
        if(isDevTool == false)
            return null;

        AcSingleton<NaniEngineResourceConverter>.Instance.ConvertPath(type, name);

        return null;
    }
}

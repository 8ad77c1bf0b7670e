/*
 * Shows a character's story and, once unlocked, its experiment record entries in a two-tab popup.
 * _SetData resets the view and shows the story tab. When isUnlockRecord is set, it requests the
 * record through CharacterApi and enables the record tab only when the response arrives. The
 * record tab fills a grid of items whose clicks call SetStory. SetStory swaps the grid for a
 * profile view or, for the interview entry, an interview view whose image is loaded by a
 * coroutine. The back button returns from either view to the grid.
 */
using BlackSurvival.Service;
using BlackSurvival.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System.IO;

public class AcUIL_CharacterDetail_Story_Popup : AcUIPopup {
    /// <summary>
    /// Input to _SetData: the character class number used for every lookup, and whether to fetch
    /// the record.
    /// </summary>
    public class PopupData {
        public int characterClass;
        public bool isUnlockRecord;
    }

    /// <summary>
    /// The values 0 to 4 double as item indexes, because OnClick_Tab_Record casts each index to
    /// this type. Item i gets type i, so the fifth item is INTERVIEW, which SetStory opens in the
    /// interview view.
    /// </summary>
    public enum AcE_RECORD_TYPE {
        PROFILE = 0,
        PATTERN,
        WEAKNESS,
        LIKE,
        INTERVIEW,
    }
    
    /// <summary>
    /// Record item widgets are created on demand and reused; items beyond the diary size are
    /// hidden, not destroyed.
    /// </summary>
    private List<AcUIL_CharacterDetail_Story_Item> _items = new List<AcUIL_CharacterDetail_Story_Item>();

    private BoxCollider2D _recordTabCollider;
    private UILabel _recordTabLabel;
    private UIGrid _recordGrid;

    private GameObject _contentObj;

    private GameObject _storyObj;
    private UIScrollView _storyScrollView;
    private UITable _storyTable;
    private UILabel _storyTitleLabel;
    private UILabel _storyContentLabel;

    private GameObject _recordProfileObj;
    private UITexture _recordProfileTexture;
    private UIScrollView _recordProfileScrollView;
    private UITable _recordProfileTable;
    private UILabel _recordProfileTitleLabel;
    private UILabel _recordProfileContentLabel;

    private GameObject _recordInterviewObj;
    private UITexture _recordInterviewTexture;
    private UIScrollView _recordInterviewScrollView;
    private UILabel _recordInterviewContentLabel;
    private UILabel _recordInterviewErrorLabel;

    private GameObject _backBtnObj;

    /// <summary>
    /// When true, the record tab and every record item are enabled regardless of completion.
    /// </summary>
    private bool _isDebugMode = false;

    private PopupData _popupData;
    /// <summary>
    /// Filled by the CharacterApi callback; holds the completion flags and label strings for the
    /// record items.
    /// </summary>
    private CharacterRecord _characterRecord;

	#region VIRTUAL

	protected override void _Awake () {
		AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Character_Detail_Story_Popup, gameObject, "Tab_Story", OnClick_Tab_Story, AcE_SOUND_FX_TYPE.UI_BTN);
		AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Character_Detail_Story_Popup, gameObject, "Tab_Record", OnClick_Tab_Record, AcE_SOUND_FX_TYPE.UI_BTN);

		GameObject storyTabObj = null;
		storyTabObj = AcGameObject.FindChild(gameObject, "Tab_Story");

		AcSingleton<AcUIManager>.Instance.SetUILabel(storyTabObj, "Label", "이야기");
		AcSingleton<AcUIManager>.Instance.SetUILabel (storyTabObj, "Label_Selected", "이야기");

		GameObject recordTabObj = null;
		recordTabObj = AcGameObject.FindChild(gameObject, "Tab_Record");

        // The record tab's collider and unselected label are kept so EnableRecordTab can lock the
        // tab and change its color.
        AcGameObject.FindComponent(recordTabObj, recordTabObj.name, ref _recordTabCollider);
        _recordTabLabel = AcSingleton<AcUIManager>.Instance.SetUILabel(recordTabObj, "Label", "실험 일지");
        AcSingleton<AcUIManager>.Instance.SetUILabel(recordTabObj, "Label_Selected", "실험 일지");

        AcGameObject.FindComponent(gameObject, "Grid_Record", ref _recordGrid);
        
        _contentObj = AcGameObject.FindChild(gameObject, "Content");
        _storyObj = AcGameObject.FindChild(_contentObj, "Story");
        AcGameObject.FindComponent(_storyObj, "ScrollView", ref _storyScrollView);
        AcGameObject.FindComponent(_storyObj, "Table", ref _storyTable);
        AcGameObject.FindComponent(_storyObj, "Label_Title", ref _storyTitleLabel);
        AcGameObject.FindComponent(_storyObj, "Label_Content", ref _storyContentLabel);

        _recordProfileObj = AcGameObject.FindChild(_contentObj, "Record_Profile");
        AcGameObject.FindComponent(_recordProfileObj, "Texture_Image", ref _recordProfileTexture);
        AcGameObject.FindComponent(_recordProfileObj, "ScrollView", ref _recordProfileScrollView);
        AcGameObject.FindComponent(_recordProfileObj, "Table", ref _recordProfileTable);
        AcGameObject.FindComponent(_recordProfileObj, "Label_Title", ref _recordProfileTitleLabel);
        AcGameObject.FindComponent(_recordProfileObj, "Label_Content", ref _recordProfileContentLabel);

        _recordInterviewObj = AcGameObject.FindChild(_contentObj, "Record_Interview");
        AcGameObject.FindComponent(_recordInterviewObj, "Texture_Image", ref _recordInterviewTexture);
        AcGameObject.FindComponent(_recordInterviewObj, "ScrollView", ref _recordInterviewScrollView);
        AcGameObject.FindComponent(_recordInterviewObj, "Label_Content", ref _recordInterviewContentLabel);
        AcGameObject.FindComponent(_recordInterviewObj, "Label_Error", ref _recordInterviewErrorLabel);

        _backBtnObj = AcUIButton.EventClick(_contentObj, "Button_Back", OnClick_Btn_Back, AcE_SOUND_FX_TYPE.UI_BTN);
	}

	
	/// <summary>
	/// Clear runs first, so a reused popup starts on the story tab with the record tab locked,
	/// whatever was open before.
	/// </summary>
	protected override void _SetData(object data) {
        this.Clear();
        var popupData = data as PopupData;
        if (null != popupData) {
            _popupData = popupData;
            this.OnClick_Tab_Story();

            if (_isDebugMode) {
                this.EnableRecordTab(true);
            } else {
                this.EnableRecordTab(false);
            }

            if (_popupData.isUnlockRecord) {
                // The tab is unlocked only inside the callback, after the response is stored and
                // createRecord has run. Outside debug mode, the record tab therefore takes no
                // clicks until the record exists.
                CharacterApi.RequestCharacterRecord(_popupData.characterClass, (res) => {
                    _characterRecord = res;
                    _characterRecord.createRecord();
                    this.EnableRecordTab(true);
                });
            }
        }
    }


	protected override void _Close () {

	}

	#endregion

	/// <summary>
	/// Disabling the collider blocks clicks. The label is white when unlocked and uses a fixed grey
	/// color when locked.
	/// </summary>
	private void EnableRecordTab(bool isUnlock) {
        _recordTabCollider.enabled = isUnlock;
        
        _recordTabLabel.color = isUnlock ? Color.white : NGUIMath.HexToColor(0x404040ff);
    }

	/// <summary>
	/// Called by a record item with its type. Hides the grid, shows the content area and back
	/// button, then fills the interview view for INTERVIEW or the profile view for every other
	/// type. The story object stays hidden, as OnClick_Tab_Record left it.
	/// </summary>
	private void SetStory(AcE_RECORD_TYPE recordType) {
        _recordGrid.gameObject.SetActive(false);
        _contentObj.SetActive(true);
        _backBtnObj.SetActive(true);
        
        if (recordType == AcE_RECORD_TYPE.INTERVIEW) {
            _recordInterviewObj.SetActive(true);
            _recordInterviewErrorLabel.gameObject.SetActive(false);
            // The texture stays hidden and the error label stays off until the download coroutine
            // reports a result.
            _recordInterviewTexture.enabled = false;
            _recordInterviewContentLabel.text = LocalizationDB.GetCharacterContent(_popupData.characterClass, AcE_RECORD_TYPE.INTERVIEW);

            _recordInterviewScrollView.ResetPosition();
            StartCoroutine(LoadTexutureImage());
        } else {
            _recordProfileObj.SetActive(true);
            CharacterClassData curInfo = GameDB.character.Find(_popupData.characterClass);
            _recordProfileTexture.mainTexture = curInfo.DefaultSkin;
            // The profile shows the default skin texture, cropped by a rect looked up from the
            // skin code.
            _recordProfileTexture.uvRect = GameDB.character.GetStoryCharacterRect(curInfo.defaultSkinCode);

            _recordProfileTitleLabel.text = curInfo.FullName;
            _recordProfileContentLabel.text = LocalizationDB.GetCharacterContent(curInfo.characterNum, recordType);

            _recordProfileTable.Reposition();
            _recordProfileScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Shows the loading indicator, creates the cache folder if it is missing, and builds a
    /// zero-padded three-digit name; for example, class 7 gives Interview_007. The local path has
    /// no extension, while the URL ends in .png.
    /// </summary>
    private IEnumerator LoadTexutureImage() {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10);
        string characterWebPath = ArchFileHandler.GetWritablePath() + "/ExperimentRecord/RecordArt";
        DirectoryInfo di = new DirectoryInfo(characterWebPath);
        if (di != null && di.Exists == false) {
            di.Create();
        }
        string localFilePath = characterWebPath + string.Format("/Interview_{0:D3}", _popupData.characterClass);
        string url = string.Format("{0}{1}{2}", ApiConstants.GetWebResourceURL(), "/ExperimentRecord/RecordArt", string.Format("/Interview_{0:D3}.png", _popupData.characterClass));

        AcLogger.Debug("[AcUIL_CharacterDetail_Story_Popup.LoadTexutureImage] url = {0}", url);

        // On success, any leftover .png copy is deleted. An existing extensionless file is read,
        // then deleted and rewritten with the texture hash, and the image is shown. A null texture
        // shows the error label instead.
        yield return WebTextureCache.Instance.DownLoadTexture(url, localFilePath, true, (err, webTexture) => {

            if (webTexture != null) {
                AcLogger.Debug("[AcUIL_CharacterDetail_Story_Popup.LoadTexutureImage] downloaded texture hash = " + webTexture.hash);

                if(File.Exists(localFilePath + ".png")) {
                    File.Delete(localFilePath + ".png");
                }

                if (File.Exists(localFilePath)) {
                    AcLogger.Debug("[AcUIL_CharacterDetail_Story_Popup.LoadTexutureImage] already exist localFile");
                    ArchFileHandler.ReadFile(localFilePath, 
                        bytes=>{
                            File.Delete(localFilePath);
                            ArchFileHandler.WriteFile(localFilePath, webTexture.hash);
                        }
                    );

                }

                _recordInterviewTexture.enabled = true;
                _recordInterviewTexture.mainTexture = webTexture.texture;
            } else {
                _recordInterviewErrorLabel.gameObject.SetActive(true);
            }
        });
        // Runs once the download yield has finished, whether or not a texture came back.
        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
    }

    /// <summary>
    /// Resets only the view state; _items and _characterRecord keep their values from earlier data.
    /// </summary>
    private void Clear() {
        AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character_Detail_Story_Popup, "Tab_Story");
        this.EnableRecordTab(false);
        _recordGrid.gameObject.SetActive(false);
        _contentObj.SetActive(true);
        _storyObj.SetActive(true);
        _recordProfileObj.SetActive(false);
        _recordInterviewObj.SetActive(false);
        _recordInterviewErrorLabel.gameObject.SetActive(false);
        _backBtnObj.SetActive(false);
    }

    /// <summary>
    /// Reads the class data again from GameDB. The text is a colored line with the full name and
    /// the code in parentheses, then the profile, a blank line and the story. The two-character
    /// sequence backslash-n in the full name becomes a space.
    /// </summary>
    private void OnClick_Tab_Story() {
        _recordGrid.gameObject.SetActive(false);
        _contentObj.SetActive(true);
        _storyObj.SetActive(true);
        _recordProfileObj.SetActive(false);
        _recordInterviewObj.SetActive(false);
        _backBtnObj.SetActive(false);

        CharacterClassData curInfo = GameDB.character.Find(_popupData.characterClass);
        _storyTitleLabel.text = curInfo.Title;
        _storyContentLabel.text = string.Format("[77CAFF]{0} ({3})[-]\n{1}\n\n{2}", curInfo.FullName.Replace("\\n"," "), curInfo.Profile, curInfo.Story, curInfo.Code);

        _storyTable.Reposition();
        _storyScrollView.ResetPosition();
    }

    /// <summary>
    /// Reads _characterRecord for every item, so outside debug mode the record must already be
    /// loaded, which the tab unlock order ensures. Item i gets type i, a label from the record and
    /// completion flag i.
    /// </summary>
    private void OnClick_Tab_Record() {
        _recordGrid.gameObject.SetActive(true);
        _contentObj.SetActive(false);
        _storyObj.SetActive(false);

        CharacterDiaryData data = GameDB.character.FindDiaryData(_popupData.characterClass);
        // Counts the grid's existing children; for example, a diary size of 5 with 3 children
        // creates 2 new items.
        int needCreateCount = data.size - _recordGrid.transform.childCount;

        for (int i = 0; i < needCreateCount; i++) {
            AcUIL_CharacterDetail_Story_Item grid = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_CharacterDetail_Story_Item>(_recordGrid.transform, "UIL_CharacterDetail_Story_Item", true);

            _items.Add(grid);
        }

        for (int i = 0; i < _items.Count; i++) {
            bool isComplete = _isDebugMode || _characterRecord.RecordCompletions[i];
            if (i < data.size) {
                _items[i].gameObject.SetActive(true);
                _items[i].SetData(isComplete, _characterRecord.GetString(i, data.characterDiaries[i].factor, data.characterDiaries[i].GetRecordString()), (AcE_RECORD_TYPE)i, SetStory);
            } else {
                _items[i].gameObject.SetActive(false);
            }
        }

        // Debug mode unlocks every item; items past the diary size stay inactive either way.
        if (_isDebugMode) {
            for (int i = 0; i < _items.Count; i++) {
                _items[i].EnableButton();
            }
        } else {
            for(int i = data.size; i < _items.Count; ++i) {
                _items[i].gameObject.SetActive(false);
            }
        }

        _recordGrid.Reposition();
    }

    /// <summary>
    /// Returns from a record view to the grid. The story object stays hidden, as the record tab
    /// left it.
    /// </summary>
    private void OnClick_Btn_Back() {
        _recordGrid.gameObject.SetActive(true);
        _contentObj.SetActive(false);
        _recordProfileObj.SetActive(false);
        _recordInterviewObj.SetActive(false);
        _backBtnObj.SetActive(false);
    }
}

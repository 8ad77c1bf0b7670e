/*
 * Screen for a shareable game-result card that can save or share a screenshot of itself. Awake
 * finds the close, share and capture buttons, the skin renderer and the QR sprite before the
 * subclass _Awake runs, and Show stores the end callback, fills the info and shows the close and
 * capture buttons. A capture hides those buttons, waits for the frame to end, writes a timestamped
 * JPG under Application.dataPath, polls until the file exists, restores the buttons, and then
 * either moves the file into a Screenshot folder or takes the share path. The share button first
 * sends a share request until one response has arrived. _calledCaptureScreenshot blocks
 * overlapping captures and swallows back presses while a capture runs.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using BlackSurvival.Model;

public abstract class AcUI_Share : MonoBehaviour
{
    // ===========================================================
    // Protected
    // ===========================================================
    protected GameObject closeBtnObj;
    protected SkinRenderer skinRenderer;
    protected UILabel _nameLabel;
    /// <summary>
    /// Neither title sprite is looked up here; SetTitleSprite dereferences both, so a subclass must
    /// assign them before calling it.
    /// </summary>
    protected UISprite _titleSprite;
    protected UISprite _titleLabelSprite;
    protected GameObject shareBtnObj;
    protected GameObject captureBtnObj;
    protected UISprite qrCodeSprite;

    protected abstract void SetQRCodeSprite();
    protected abstract void SetInfo();
    protected abstract void _Awake();

    // ===========================================================
    // Private
    // ===========================================================
    private bool _isSended;
    /// <summary>
    /// True from the start of CaptureScreenshot to its end; it blocks new captures and makes
    /// _OnBack report the back press as handled.
    /// </summary>
    private bool _calledCaptureScreenshot;

    /// <summary>
    /// Stored by Show and invoked by Close after the object is deactivated.
    /// </summary>
    private Callback _endCall;

    // ===========================================================
    // External methods
    // ===========================================================
    private void Awake()
    {
        // EventClick returns the button objects, which are kept so a capture can hide and restore
        // them.
        this.closeBtnObj = AcUIButton.EventClick(gameObject, "Button_Close", OnClick_Btn_Close, AcE_SOUND_FX_TYPE.UI_BTN);
        this.shareBtnObj = AcUIButton.EventClick(gameObject, "Button_Share", OnClick_Btn_Share, AcE_SOUND_FX_TYPE.UI_BTN);
        this.captureBtnObj = AcUIButton.EventClick(gameObject, "Button_Capture", OnClick_Btn_Capture, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent<SkinRenderer>(gameObject, "SkinRenderer", ref this.skinRenderer);
        AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_QR", ref this.qrCodeSprite);

        // Other
        _Awake();
    }

    private void Start()
    {
        // 버튼 비활성화
        this.shareBtnObj.SetActive(false);
        // OnUIForCapture restores only the close and capture buttons, so the share button and the
        // QR sprite stay hidden unless a subclass shows them.
        this.qrCodeSprite.gameObject.SetActive(false);

        // QR 텍스쳐 설정
        SetQRCodeSprite();

        AcSingleton<AcUIManager>.Instance.PadSkinSize(this.skinRenderer.gameObject, 1.5f, 53.0f);
    }

    public void Show(Callback endCall = null)
    {
        // A later Show replaces any earlier callback, so Close runs only the latest one.
        _endCall = endCall;

        // ====================================================================
        // 활성화
        // ====================================================================
        gameObject.SetActive(true);

        // SetInfo runs after activation, so the subclass fills an active hierarchy.
        SetInfo();

        OnUIForCapture();

        _Show();
    }

    public void Close()
    {
        _Close();

        gameObject.SetActive(false);

        if (_endCall != null)
        {
            _endCall();
        }
    }

    protected virtual void _Show() { }
    protected virtual void _Close() { }

    public virtual bool _OnBack()
    {
        // Returns true only while a capture is running, so the back press is consumed then; when
        // idle it returns false.
        if (_calledCaptureScreenshot)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    protected void SetTitleSprite(ResearcherTitleType titleType)
    {
        // A null titleType hides both title sprites; otherwise both are shown, the title sprite
        // using the type's texture name and the label sprite its label sprite name.
        if (titleType != null)
        {
            _titleSprite.gameObject.SetActive(true);
            _titleLabelSprite.gameObject.SetActive(true);
            _titleSprite.spriteName = titleType.p_texture;
            _titleLabelSprite.spriteName = titleType.GetTitleLabelSpriteName();
        }
        else
        {
            _titleSprite.gameObject.SetActive(false);
            _titleLabelSprite.gameObject.SetActive(false);
        }
    }


    protected virtual void OnUIForCapture()
    {
        this.closeBtnObj.SetActive(true);
        this.captureBtnObj.SetActive(true);
    }

    protected virtual void OffUIForCapture()
    {
        this.closeBtnObj.SetActive(false);
        this.shareBtnObj.SetActive(false);
        this.captureBtnObj.SetActive(false);
    }

    // ===========================================================
    // Private methods (Button)
    // ===========================================================
    private void OnClick_Btn_Close()
    {
        // The close button goes through _OnBack and ignores the result; the base _OnBack here does
        // not call Close, so a subclass override decides what closing does.
        _OnBack();
    }

    protected void OnClick_Btn_Share()
    {
        // _isSended becomes true only in the request callback, so clicks before the first response
        // send the request again, and later clicks go straight to the capture.
        if (_isSended)
        {
            if (!_calledCaptureScreenshot)
            {
                StartCoroutine(CaptureScreenshot(true));
            }
        }
        else
        {
            QuestApi.RequestShareGameResult(res =>
            {
                _isSended = true;

                if (!_calledCaptureScreenshot)
                {
                    StartCoroutine(CaptureScreenshot(true));
                }
            });
        }
    }

    protected void OnClick_Btn_Capture()
    {
        if (!_calledCaptureScreenshot)
        {
            StartCoroutine(CaptureScreenshot(false));
        }
    }

    // ===========================================================
    // Private methods (Share)
    // ===========================================================
    private IEnumerator CaptureScreenshot(bool want_share)
    {
        // Set before the first yield, so a second click in the same frame is already blocked.
        _calledCaptureScreenshot = true;

        // Both wait objects are created once and reused for every yield in this capture.
        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
        WaitForSecondsRealtime waitForSecondsRealtime = new WaitForSecondsRealtime(0.3f);

        // The buttons are hidden and the end of the frame is awaited, so the capture shows the
        // screen without them.
        OffUIForCapture();

        yield return waitForEndOfFrame;

        string time = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
        string imageName = "BsScreenshot_" + time + ".jpg";
        // ScreenCapture.CaptureScreenshot writes the file later rather than before it returns, so
        // the loop below polls each frame until the file exists.
        UnityEngine.ScreenCapture.CaptureScreenshot(Path.Combine(Application.dataPath, imageName));

        yield return waitForSecondsRealtime;

        // The loading indicator stays up while the file is awaited and handled, and is turned off
        // after the share or save step.
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);

        string path = Path.Combine(Application.dataPath, imageName);
        while (!File.Exists(path))
        {
            yield return waitForEndOfFrame;
        }

        // The buttons come back once the file exists, before the share or save step.
        OnUIForCapture();

        yield return waitForSecondsRealtime;

        // want_share is true from the share button and false from the capture button.
        if (want_share)
        {
            string filePath = path;

            Share(filePath);
        }
        else
        {
            // Example: with the name BsScreenshot_x.jpg, the file moves from
            // dataPath/BsScreenshot_x.jpg to dataPath/Screenshot/BsScreenshot_x.jpg.
            MoveFile_PC(path, imageName);
        }

        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);

        // Cleared only after the whole sequence, so a new capture is possible, and _OnBack reports
        // idle, only from here on.
        _calledCaptureScreenshot = false;
    }

    void Share(string filePath)
    {
        // The lobby and in-game scenes show the same notice through different UI systems: the
        // lobby message box looks up its game text, and the in-game popup resolves the text
        // through LocalizationDB; other scenes show nothing.
        if (AcSingleton<AcGameManager>.Instance.p_currnetGameScene == AcE_GAMESCENE_TYPE.LobbyScene)
        {
            // 준비중입니다.
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("준비중입니다.", AcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        if (AcSingleton<AcGameManager>.Instance.p_currnetGameScene == AcE_GAMESCENE_TYPE.Ingame)
        {
            PopUpControl.inst.CustomSimplePopup(
                ButtonCountType.ONE,
                PopupTitleType.NOTITLE,
                string.Empty,
                LocalizationDB.Dynamic("준비중입니다"),
                "확인",
                "취소",
                null,
                null
                );

            return;
        }
    }

    private void MoveFile_Android(string fromPath, string imageName)
    {


    }

    private void MoveFile_IOS(string fromPath)
    {


    }

    private void MoveFile_PC(string fromPath, string imageName)
    {

        string folderName = "Screenshot";

        // The folder sits beside the capture location, both under Application.dataPath.
        string savePath = Path.Combine(Application.dataPath, folderName);
        string destPath = Path.Combine(savePath, imageName);

        // 지정 경로에 폴더가 존재하지 않으면 폴더를 생성한다.
        if (Directory.Exists(savePath) == false)
        {
            Directory.CreateDirectory(savePath);
        }

        // 스크린샷을 상기 경로로 이동.
        File.Move(fromPath, destPath);
        Application.OpenURL(savePath);

        // 다운로드 성공 알림
        SuccessSaveToGallery();
    }

    /// <summary>
    /// Follows the same scene split as Share: the lobby passes the text key to the message box, and
    /// the in-game popup resolves the same key through LocalizationDB.
    /// </summary>
    private void SuccessSaveToGallery()
    {
        if (AcSingleton<AcGameManager>.Instance.p_currnetGameScene == AcE_GAMESCENE_TYPE.LobbyScene)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_SHARE_FILESAVE_01", AcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        if (AcSingleton<AcGameManager>.Instance.p_currnetGameScene == AcE_GAMESCENE_TYPE.Ingame)
        {
            PopUpControl.inst.CustomSimplePopup(
                ButtonCountType.ONE,
                PopupTitleType.NOTITLE,
                string.Empty,
                LocalizationDB.Dynamic("SB_SHARE_FILESAVE_01"),
                "확인",
                "취소",
                null,
                null
                );

            return;
        }
    }

    private void FailSaveToGallery()
    {
    }
}

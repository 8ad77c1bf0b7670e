/*
 * Shows a two-line monologue overlay that fades in, stays for a set time and fades out. Each Show
 * method fills the title and substance labels from given text, from stored reservation text, or
 * from localization keys built from an event type or field type with a random suffix of 1 to 3. It
 * then arms the fade chain and starts a one-second tween to full alpha. The tween's finish
 * callback swaps itself: after the fade-in it starts a delayed fade-out, and after the fade-out it
 * hides the object. Start must run before any Show call, because it looks up the labels.
 */
using UnityEngine;
using System.Collections.Generic;
using BlackSurvival.Model;

public class Ingame_Monologue : MonoBehaviour
{

    /// <summary>
    /// Text stored by SetReservationMonoText and shown later by ShowMonologueReservation.
    /// </summary>
    private string monoTitleReservation;
    private string monoSubTitleReservation;


    public GameObject objMonologue;
    UILabel lbMonologueTitle;
    UILabel lbMonologueSubstance;


    /// <summary>
    /// One list and one EventDelegate are created lazily and reused for every fade; the tween's
    /// onFinished is pointed at this same list.
    /// </summary>
    List<EventDelegate> eventOnFinishedFadeList;
    EventDelegate eventOnFinishedFade;

    const float FADE_OUT_DELAY_TIME = 3f;
    /// <summary>
    /// Seconds the monologue stays at full alpha, used as the delay of the fade-out tween.
    /// </summary>
    float monologueLifeTime;

    /// <summary>
    /// Title y position for a field type of 0; every other show that sets the position uses 80.
    /// </summary>
    const float MONO_TITLE_NOTHING_POSITION_Y = 60f;
    const float MONO_TITLE_BASIC_POSITION_Y = 80f;


    void Start()
    {
        objMonologue = transform.Find("Monologue").gameObject;
        lbMonologueTitle = transform.Find("Monologue/Label_Monologue_Title").GetComponent<UILabel>();
        lbMonologueSubstance = transform.Find("Monologue/Label_Monologue_Sub").GetComponent<UILabel>();
    }

    public void ShowMonologue(string _title, string _substance)
    {

        // A direct show always stays for the default 3 seconds.
        monologueLifeTime = FADE_OUT_DELAY_TIME;


        lbMonologueTitle.transform.localPosition = new Vector2(0, MONO_TITLE_BASIC_POSITION_Y);

        lbMonologueTitle.text = _title;
        lbMonologueSubstance.text = _substance;

        ClearEventListAndSetFinishedMethod(true);
        TweenAlpha.Begin(objMonologue, 1f, 1f);

    }

    // 예약내용으로 노출
    public void ShowMonologueReservation(float _lifeTime = FADE_OUT_DELAY_TIME)
    {
        monologueLifeTime = _lifeTime;

        lbMonologueTitle.transform.localPosition = new Vector2(0, MONO_TITLE_BASIC_POSITION_Y);

        lbMonologueTitle.text = monoTitleReservation;
        lbMonologueSubstance.text = monoSubTitleReservation;

        ClearEventListAndSetFinishedMethod(true);
        TweenAlpha.Begin(objMonologue, 1f, 1f);
    }


    /// <summary>
    /// Monologue 타입에 따른 문구
    /// </summary>
    public void ShowMonoLogueByType(BlackSurvival.Model.UserEventType _Type)
    {

        string title = "";
        string substance = "";
        string monoType = "";
        string monoKind = "";

        // The event type picks a key prefix; Search_Item and any type not listed leave it empty.
        // This method sets neither the lifetime nor the title position, so the values left by the
        // previous show stay in effect.
        switch (_Type)
        {
            case BlackSurvival.Model.UserEventType.Search_Nothing:
                monoType = "Nothing";
                break;
            case BlackSurvival.Model.UserEventType.Search_Exp:
                monoType = "Exp";
                break;
            case BlackSurvival.Model.UserEventType.Search_Item:
                monoType = "";
                break;
            case BlackSurvival.Model.UserEventType.Search_Trap:
                monoType = "Trap";
                break;
            case BlackSurvival.Model.UserEventType.Char_LevelUp:
                monoType = "Levelup";
                break;
            case BlackSurvival.Model.UserEventType.HackingMap_Ok:
                monoType = "Hacked_Ok";
                break;
            case BlackSurvival.Model.UserEventType.HackingMap_Fail:
                monoType = "Hacked_Dead";
                break;
            case BlackSurvival.Model.UserEventType.HackingMap_Nothing:
                monoType = "Hacked_Nothing";
                break;
            case BlackSurvival.Model.UserEventType.Item_Reload:
                monoType = "Reload";
                break;
            case BlackSurvival.Model.UserEventType.Item_Silencer:
                monoType = "Silencer";
                break;
            case BlackSurvival.Model.UserEventType.Item_BlackIron_Blunt:
                monoType = "Blackiron_Blunted";
                break;
            case BlackSurvival.Model.UserEventType.Item_BlackIron_Fail:
                monoType = "Blackiron_Broken";
                break;
            case BlackSurvival.Model.UserEventType.Item_BlackIron_Ok:
                monoType = "Blackiron_Ok";
                break;
            case BlackSurvival.Model.UserEventType.Fight_Broken:
                monoType = "Broken";
                break;
            case BlackSurvival.Model.UserEventType.Fight_Wound:
                monoType = "Wounded";
                break;
            case BlackSurvival.Model.UserEventType.Fight_Blunt:
                monoType = "Blunted";
                break;
            case BlackSurvival.Model.UserEventType.Char_Equip:
                monoType = "Equip";
                break;
            case BlackSurvival.Model.UserEventType.MakeItem:
                monoType = "Produce";
                break;

        }

        // Random.Range with ints excludes the upper bound, so the suffix is 1, 2 or 3; for example
        // Search_Exp with a roll of 2 gives the key Exp_Mono_2.
        monoKind = string.Format("{0}_Mono_{1}", monoType, UnityEngine.Random.Range(1, 4));

        // The title and the substance both come from the Game_Log / Logue_Search table, one keyed
        // by the prefix and the other by the suffixed key.
        title = LocalizationControl.GetTextData(eTextPath_01.Game_Log, eTextPath_02.Logue_Search, monoType);
        substance = LocalizationControl.GetTextData(eTextPath_01.Game_Log, eTextPath_02.Logue_Search, monoKind);

        lbMonologueTitle.text = title;
        lbMonologueSubstance.text = substance;

        ClearEventListAndSetFinishedMethod(true);

        TweenAlpha.Begin(objMonologue, 1f, 1f);
    }

    public void ShowMonologue_MoveMap(int _fieldType, float _lifeTime = FADE_OUT_DELAY_TIME)
    {


        FieldTypeData fieldData = GameDB.fieldType.Find(_fieldType);

        monologueLifeTime = _lifeTime;

        // Field type 0 gets the Nothing texts from the search table and the lower title position;
        // any other type shows the field's name as the title.
        if (_fieldType == 0)
        {
            lbMonologueTitle.transform.localPosition = new Vector2(0, MONO_TITLE_NOTHING_POSITION_Y);

            lbMonologueTitle.text = LocalizationControl.GetTextData(eTextPath_01.Game_Log, eTextPath_02.Logue_Search, "Nothing");

            // Only format argument 2, the random number, appears in the pattern, so the key is
            // Nothing_Mono_1 to Nothing_Mono_3.
            string monoKind = string.Format("Nothing_Mono_{2}", eTextPath_01.Game_Log, eTextPath_02.Logue_Search,
                UnityEngine.Random.Range(1, 4));
            lbMonologueSubstance.text = LocalizationControl.GetTextData(eTextPath_01.Game_Log, eTextPath_02.Logue_Search, monoKind);
        }
        else
        {
            lbMonologueTitle.transform.localPosition = new Vector2(0, MONO_TITLE_BASIC_POSITION_Y);

            lbMonologueTitle.text = fieldData.Name;


            // Example: field type 5 with a roll of 2 gives the key 5_2, which is looked up in the
            // Map_Mono table.
            string monoKind = string.Format("{0}_{1}", _fieldType, UnityEngine.Random.Range(1, 4));             // 1~3 MaxMonoCount

            lbMonologueSubstance.text = LocalizationControl.GetTextData(eTextPath_01.Game_Log, eTextPath_02.Map_Mono, monoKind);
        }
        ClearEventListAndSetFinishedMethod(true);
        TweenAlpha.Begin(objMonologue, 1f, 1f);

    }



    /// <summary>
    // monologue fadeIn 애니메이션 끝난 후 monologueLifeTime 후 fadeOut.
    /// </summary>
    public void OnFinishedFadeInMonolouge()
    {
        // Points the finish callback at the fade-out handler before starting the next tween, so
        // this method does not run again when the fade-out ends.
        ClearEventListAndSetFinishedMethod(false);
        // The delay holds the monologue at full alpha for the lifetime before the one-second fade
        // to 0 starts.
        objMonologue.GetComponent<TweenAlpha>().delay = monologueLifeTime;
        TweenAlpha.Begin(objMonologue, 1f, 0f);
    }

    public void OnFinishedFadeOutMonolouge()
    {
        // Hiding the object ends the chain until the next Show call reactivates it.
        if (objMonologue.activeSelf)
            objMonologue.SetActive(false);
    }

    /// <summary>
    /// fadein, out에 필요한 delegate 들을 셋팅하는 함수
    /// </summary>
    /// <param name="isFadeStart">[true = fadein 처리, false = fadeout 처리]</param>
    private void ClearEventListAndSetFinishedMethod(bool isFadeStart)
    {
        if (eventOnFinishedFadeList == null)
        {
            eventOnFinishedFadeList = new List<EventDelegate>();
        }

        // The first call creates the delegate; later calls clear the list instead, so only the one
        // finish callback set below is registered.
        if (eventOnFinishedFade == null)
        {
            eventOnFinishedFade = new EventDelegate();
        }
        else
        {
            ClearEventList();
        }


        if (isFadeStart)
        {
            // For a fade-in the object is reactivated, its alpha reset to 0 and the tween delay
            // reset to 0, so a delay left by an earlier fade-out does not hold back the new
            // fade-in.
            if (!objMonologue.activeSelf)
                objMonologue.SetActive(true);

            objMonologue.GetComponent<UISprite>().alpha = 0;
            objMonologue.GetComponent<TweenAlpha>().delay = 0;

            // EventDelegate calls the handler by method name on this component, so renaming either
            // handler breaks the chain.
            eventOnFinishedFade.Set(gameObject.GetComponent<Ingame_Monologue>(), "OnFinishedFadeInMonolouge");
            eventOnFinishedFadeList.Add(eventOnFinishedFade);

        }
        else
        {
            eventOnFinishedFade.Set(gameObject.GetComponent<Ingame_Monologue>(), "OnFinishedFadeOutMonolouge");
            eventOnFinishedFadeList.Add(eventOnFinishedFade);
        }

        objMonologue.GetComponent<TweenAlpha>().onFinished = eventOnFinishedFadeList;
    }


    /// <summary>
    /// 등록된 delegate 날리기.
    /// </summary>
    public void ClearEventList()
    {
        if (eventOnFinishedFadeList != null && eventOnFinishedFadeList.Count > 0)
        {
            eventOnFinishedFadeList.Clear();
        }
    }


    public void SkipMonoText()
    {
        // Setting tweenFactor to 1 jumps the running tween to its end value; nothing happens if
        // the tween component is missing or not active and enabled.
        if (objMonologue.GetComponent<TweenAlpha>())
        {
            if (objMonologue.GetComponent<TweenAlpha>().isActiveAndEnabled)
            {
                objMonologue.GetComponent<TweenAlpha>().tweenFactor = 1;
            }
        }

    }

    /// <summary>
    /// Only stores the text; ShowMonologueReservation displays it.
    /// </summary>
    public void SetReservationMonoText(string _monoTitle, string _monoSubTitle = "")
    {

        monoTitleReservation = _monoTitle;
        monoSubTitleReservation = _monoSubTitle;

    }

    public string GetReservationMonoTitle()
    {
        return monoTitleReservation;
    }

    public string GetReservationMonoSubTitle()
    {
        return monoSubTitleReservation;
    }
}

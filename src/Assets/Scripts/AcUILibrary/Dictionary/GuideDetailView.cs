/*
 * Shows either a numbered rule-book guide or one title and contents text as pooled guide entries
 * in a scrollable table. Init must run first: it finds the components, hides the entry template,
 * and hides the view until a Show call. ShowRuleGuide fetches titles, images and pages from
 * LocalizationDB, grows the pool to fit, fills one entry per title and blanks the rest. ShowGuide
 * blanks every entry and fills only the first. Each path waits frames before repositioning, and
 * Close blanks the entries but keeps the pool.
 */
using BlackSurvival.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_Dictionary_GuideDetailView : MonoBehaviour
{
    List<AcUIL_Dictionary_GuideDetailView_Item> _listGuideItem = new List<AcUIL_Dictionary_GuideDetailView_Item>();

    UIScrollView _scr = null;
    UITable _tb = null;

    GameObject _goOrgItem = null;

    public void Init()
    {
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scr, false);
        AcGameObject.FindComponent(gameObject, "Table", ref _tb, false);

        AcUIButton.EventClick(gameObject, "Btn_Close", Close, AcE_SOUND_FX_TYPE.UI_BTN);

        _goOrgItem = AcGameObject.FindChild(gameObject, "GuideItem");
        _goOrgItem.AddComponent<AcUIL_Dictionary_GuideDetailView_Item>();
        _goOrgItem.SetActive(false);

        gameObject.SetActive(false);
    }

    public void ShowRuleGuide(int number)
    {
        gameObject.SetActive(true);
        StartCoroutine(SetRuleGuideUI(number));
    }

    IEnumerator SetRuleGuideUI(int number)
    {

        var titles = LocalizationDB.GetRuleBookTitles(number);
        var images = LocalizationDB.GetRuleBookImages(number);
        var pages = LocalizationDB.GetRuleBookPages(number);

        // Pages and images are read with the same index as titles, so they need at least as many
        // entries.
        if (titles.Count > _listGuideItem.Count)
        {
            var count2 = titles.Count - _listGuideItem.Count;
            for (int i = 0; i < count2; i++)
            {
                CreateItem();
            }
        }

        yield return null;

        //재할당
        for (int i = 0; i < _listGuideItem.Count; i++)
        {
            if (titles.Count > i)
            {
                _listGuideItem[i].SetData(titles[i], pages[i], images[i]);
            }
            else
            {
                // Surplus entries are blanked, not hidden, e.g. with 3 titles and 5 entries,
                // entries 3 and 4 get empty strings and their labels hide.
                _listGuideItem[i].SetData();
            }
        }

        // The second wait lets each entry's own layout coroutine run before the outer table
        // repositions.
        yield return null;
        _tb.Reposition();
        _scr.ResetPosition();
    }



    public void ShowGuide(string title, string contents)
    {
        gameObject.SetActive(true);
        StartCoroutine(SetGuideUI(title, contents));
    }

    IEnumerator SetGuideUI(string title, string contents)
    {

        // Makes sure entry 0 exists before it is written.
        if (_listGuideItem.Count <= 0)
        {
            CreateItem();
        }

        for (int i = 0; i < _listGuideItem.Count; i++)
        {
            _listGuideItem[i].SetData();
        }


        _listGuideItem[0].SetData(title, contents);

        yield return null;
        _tb.Reposition();
        _scr.ResetPosition();
    }

    private void CreateItem()
    {
        var go = Object.Instantiate(_goOrgItem);
        AcUIUtill.SetParent(go, _tb.gameObject.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
        go.SetActive(true);

        var item = go.GetComponent<AcUIL_Dictionary_GuideDetailView_Item>();
        item.Init();

        _listGuideItem.Add(item);
    }

    public void Close()
    {
        // Entries keep their objects, so a later Show call reuses them.
        _listGuideItem.ForEach((item) => { item.SetData(); });

        gameObject.SetActive(false);
    }
}

public class AcUIL_Dictionary_GuideDetailView_Item : MonoBehaviour
{
    UILabel _lblTitle = null;
    UILabel _lblContents = null;

    UITexture _texImage = null;

    UITable _tb = null;

    public void Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_Title", ref _lblTitle, false);
        AcGameObject.FindComponent(gameObject, "Label_Content", ref _lblContents, false);
        AcGameObject.FindComponent(gameObject, "Texture", ref _texImage, false);

        // The entry's own UITable lays out its title, contents and image.
        _tb = gameObject.GetComponent<UITable>();
    }

    public void SetData(string title = "", string contents = "", string iconName = "")
    {
        StartCoroutine(SetUI(title, contents, iconName));
    }

    IEnumerator SetUI(string title, string contents, string iconName = "")
    {
        _lblTitle.text = title;
        // An empty string hides the label, so blanked entries take no space.
        _lblTitle.gameObject.SetActive(title.Length > 0);

        _lblContents.text = contents;
        _lblContents.gameObject.SetActive(contents.Length > 0);

        if (iconName.Length > 0)
        {
            AcUIManager.Instance.CreateTexture(_texImage, iconName);
        }
        else
        {
            // An empty icon name clears any image left from earlier data.
            _texImage.mainTexture = null;
        }

        yield return null;
        _tb.Reposition();
    }
}

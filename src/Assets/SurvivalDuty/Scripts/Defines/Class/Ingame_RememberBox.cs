/*
 * Shows up to four remembered field items in a closable popup and starts a search for the one the
 * player taps. Each slot is a RememberBoxStruct built from a child of Remember_Box_Grid, holding
 * its icon, labels, lock cover, collider and the FieldItem it shows. SetRememberBox fills the
 * slots from a list and updates the remember button on the basic panel with the item count. A tap
 * ends any rest in progress, sends the slot's item to SearchManager and closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using BlackSurvival.Model;

public class Ingame_RememberBox : Ingame_Panel<Ingame_RememberBox>
{

    #region 멤버구조체
    enum RememberBoxType
    {
        NONE,
        ITEM,
        EMPTY
    }

    /// <summary>
    /// Because this is a struct, its methods are always called on the array element itself; copying
    /// an element to a local and changing that copy would leave the slot unchanged.
    /// </summary>
    struct RememberBoxStruct
    {
        private GameObject EmptyLock;
        private BoxCollider2D collider;
        private UITexture ItemIcon;
        private UILabel Name;
        private UILabel Point;
        private GameObject broken_mark;

        private FieldItem fieldItem;

        public RememberBoxStruct(Transform _Target)
        {
            EmptyLock = _Target.Find("Empty").gameObject;
            ItemIcon = _Target.Find("Tx_Item").GetComponent<UITexture>();
            Name = _Target.Find("Label_Name").GetComponent<UILabel>();
            Point = _Target.Find("Label_Point").GetComponent<UILabel>();
            broken_mark = _Target.Find("BrokenMark").gameObject;

            collider = AcGameObject.FindComponent<BoxCollider2D>(_Target, "BG");

            Name.text = "";
            Point.text = "";

            fieldItem = null;

            SetItemIcon(null);
        }

        /// <summary>
        /// ITEM shows the slot as usable and enables its collider; EMPTY clears the icon and texts,
        /// shows the lock and disables the collider; NONE changes only the broken mark, which every
        /// call sets from isBroken.
        /// </summary>
        public void SetBoxType(RememberBoxType _Type, bool isBroken = false)
        {
            switch (_Type)
            {
                case RememberBoxType.ITEM:
                    EmptyLock.SetActive(false);
                    collider.enabled = true;
                    break;

                case RememberBoxType.EMPTY:
                    if (ItemIcon.mainTexture != null)
                    {
                        ItemIcon.mainTexture = null;
                    }

                    EmptyLock.SetActive(true);
                    collider.enabled = false;
                    if (!string.IsNullOrEmpty(Name.text))
                    {
                        Name.text = "";
                    }
                    if (!string.IsNullOrEmpty(Point.text))
                    {
                        Point.text = "";
                    }
                    break;
            }

            broken_mark.SetActive(isBroken);

        }

        /// <summary>
        /// A null item empties the slot; otherwise the item's name, points and icon are shown, and
        /// the broken mark follows weaponAlmostBroken.
        /// </summary>
        public void SetRememberItem(FieldItem _SaveItem = null)
        {
            if (_SaveItem != null)
            {
                fieldItem = _SaveItem;

                SetItemIcon(fieldItem.ItemData);
                Name.text = _SaveItem.GetFieldCompleteName();
                Point.text = _SaveItem.GetFieldCompletePoint();

                SetBoxType(RememberBoxType.ITEM, fieldItem.weaponAlmostBroken);
            }
            else
            {
                fieldItem = null;
                Name.text = string.Empty;
                Point.text = string.Empty;
                SetBoxType(RememberBoxType.EMPTY);
            }
        }

        public void SetItemIcon(ItemData itemData)
        {
            if (itemData != null)
                ItemIcon.mainTexture = itemData.GetIconTexture();
            else
            {
                if (ItemIcon.mainTexture != null)
                {
                    ItemIcon.mainTexture = null;
                }
            }

        }

        public void SendItemSearch()
        {

            // On field type 23 only an action log line is made and no search is sent; on other
            // fields an empty slot sends nothing.
            if (Ingame.inst.player.currentFieldType == 23)
            {
                Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("빨리 이곳을 빠져나가자"), "");
            }
            else
            {
                if (fieldItem!=null)
                {
                    MonoBehaviourInstance<SearchManager>.inst.SearchFieldItem(fieldItem);
                }
            }

            
        }

     
    }
    #endregion

    RememberBoxStruct[] RememberBox;


    int curCount;
    int maxCount = 15;

    private const int SLOT_MAX_COUNT = 4;

    protected override void _Awake()
    {
        SetOption(Options.Closable);

        // maxCount is read from the game here, but the number of slots is always SLOT_MAX_COUNT.
        maxCount = Ingame.inst.game.MaxMemoryItemCount;
        RememberBox = new RememberBoxStruct[SLOT_MAX_COUNT];

        for (int i = 0; i < SLOT_MAX_COUNT; i++)
        {
            // The children are named Box_01 to Box_04.
            RememberBox[i] = new RememberBoxStruct(transform.Find("Remember_Box_Grid/Box_0" + (i + 1)));
        }

        InitRememberBox(maxCount);
    }


    void InitRememberBox(int maxBoxCnt)
    {
        maxCount = maxBoxCnt;

        for (int i = 0; i < SLOT_MAX_COUNT; i++)
        {
            RememberBox[i].SetBoxType(RememberBoxType.EMPTY);
        }
    }

    string[] rememberSplitName;

    public void SetRememberBox(List<FieldItem> _Item)
    {
        if(_Item == null || _Item.Count <=0)
            Ingame_Panel<Ingame_Basic>.inst.SetRememberButton(false,0);
        else
            Ingame_Panel<Ingame_Basic>.inst.SetRememberButton(true, _Item.Count);

        // curCount keeps the full list count, which can exceed the four slots, and only the first
        // four items are shown; for example, 6 items fill all four slots and GetRememberCount
        // returns 6.
        curCount = _Item == null ? 0 : _Item.Count;
        for (int i = 0; i < SLOT_MAX_COUNT; i++)
        {
            if (i < curCount)
                RememberBox[i].SetRememberItem(_Item[i]);
            else
                RememberBox[i].SetRememberItem(null);
        }
    }



    public int GetRememberCount()
    {
        return curCount;
    }
    

    public void ClearRememberBox()
    {
        Ingame_Panel<Ingame_Basic>.inst.SetRememberButton(false, 0);
        for (int i = 0; i < RememberBox.Length; i++)
        {
            RememberBox[i].SetRememberItem(null);
        }
    }

    public void RememberSearch(int index)
    {
        // Negative indices are ignored; the index comes from the tapped button's optionNumber.
        if(index >= 0)
            RememberBox[index].SendItemSearch();

    }

    public void OnClickRememberItem(ButtonProperty property)
    {
        AcLogger.Debug("[OnClickRemmeberItem]");

        // A rest in progress is ended before the search, through the socket when one exists and
        // otherwise through CastingUI.
        if (MonoBehaviourInstance<CastingUI>.inst.GetRestStatus(false))
        {
            if (Ingame_Socket.Instance != null)
                Ingame_Socket.Instance.EndRest();
            else
                MonoBehaviourInstance<CastingUI>.inst.OnEventEndRest();
        }

        RememberSearch(property.optionNumber);
        close();
    }

}

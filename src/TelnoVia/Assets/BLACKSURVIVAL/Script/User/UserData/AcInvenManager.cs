/*
 * Keeps the player's inventory goods and lab goods in memory and lets lobby code query and change
 * them. Inventory entries are identified by goods type plus sub type: Update replaces an entry,
 * while Replace installs a whole list after adding default goods. Each added default is active
 * only when no other item of its kind is already active. Inventory changes raise OnUpdateInven so
 * listeners can redraw; lab changes raise nothing. OnChange switches which item of a type is
 * active, saves that through InvenApi, and shows a confirmation message once the request answers.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

public class AcInvenManager
{
    public delegate void UpdateInvenHandler();
    public event UpdateInvenHandler OnUpdateInven;

    List<InvenGoods> invenGoodsList = new List<InvenGoods>();
    List<LabGoods>   labGoodsList = new List<LabGoods>();
    /// <summary>
    /// Backing flag for p_isInstantForceRefresh. Reading that property consumes the flag, so only
    /// the first read after a set to true returns true and later reads return false.
    /// </summary>
    bool _isInstantForceRefresh;
    public bool p_isInstantForceRefresh { 
        get
        {
            bool ret = _isInstantForceRefresh;
            _isInstantForceRefresh = false;
            return ret;
        }
        set
        {
            _isInstantForceRefresh = value;
        }
    }


    /// <summary>
    /// Upserts one entry: any entry with the same goodsType and subType is removed, then the new
    /// one is appended, so an updated item moves to the end of the list. Pass isUpdate false to
    /// batch several changes under one event.
    /// </summary>
    public void Update(InvenGoods invenGoods, bool isUpdate = true)
    {
        if (invenGoods == null)
            return;

        AcLogger.Debug("[InvenContext.Update] {0}, {1}, {2}", invenGoods.goodsType, invenGoods.subType, invenGoods.amount);
        invenGoodsList.RemoveAll(goods => goods.goodsType == invenGoods.goodsType && goods.subType == invenGoods.subType);
        invenGoodsList.Add(invenGoods);
        
        if (isUpdate)
            OnUpdateInven?.Invoke();
    }

    /// <summary>
    /// Null or empty input returns without raising the event; otherwise every item is applied
    /// silently and OnUpdateInven fires once at the end.
    /// </summary>
    public void UpdateByList(List<InvenGoods> invenGoodsList)
    {
        if (invenGoodsList == null || invenGoodsList.Count == 0)
            return;

        foreach(var invenGoods in invenGoodsList)
            Update(invenGoods, false);
        
        OnUpdateInven?.Invoke();
    }

    //교체를 위해서 필요한 든든이 를 획득
    public void Replace(List<InvenGoods> invenGoodsList)
    {
        if (invenGoodsList == null)
            return;

        InvenGoods backGround = new InvenGoods(GoodsType.BACKGROUND, "BASIC", 1) { amount = 1};
        if (invenGoodsList.Exists(x => x.goodsType == backGround.goodsType && x.isActivated))
            backGround.isActivated = false;
        else
            backGround.isActivated = true;

        InvenGoods bgm = new InvenGoods(GoodsType.BGM, "DEFAULT_BGM", 1) { amount = 1 };
        if (invenGoodsList.Exists(x => x.goodsType == bgm.goodsType && x.isActivated))
            bgm.isActivated = false;
        else
            bgm.isActivated = true;

        InvenGoods lantern = new InvenGoods(GoodsType.LANTERN, "DEFAULT_LANTERN", 1) { amount = 1 };
        if (invenGoodsList.Exists(x => x.goodsType == lantern.goodsType && x.isActivated))
            lantern.isActivated = false;
        else
            lantern.isActivated = true;

        InvenGoods announce = new InvenGoods(GoodsType.ANNOUNCE, "TOMAS", 1) { amount = 1 };
        if (invenGoodsList.Exists(x => x.goodsType == announce.goodsType && x.isActivated))
            announce.isActivated = false;
        else
            announce.isActivated = true;

        InvenGoods emoticon = new InvenGoods(GoodsType.EMOTICON, "DEFAULT", 1) { amount = 1 };
        if (invenGoodsList.Exists(x => x.goodsType == emoticon.goodsType && x.isActivated))
            emoticon.isActivated = false;
        else
            emoticon.isActivated = true;

        invenGoodsList.Add(backGround);
        invenGoodsList.Add(bgm);
        invenGoodsList.Add(lantern);
        invenGoodsList.Add(announce);
        invenGoodsList.Add(emoticon);

        // Default voices are gathered in a dictionary and appended after the ForEach, because
        // adding to a List while List.ForEach runs over it throws InvalidOperationException.
        Dictionary<int, InvenGoods> defaultGoodsDic = new Dictionary<int, InvenGoods>();
        invenGoodsList.ForEach(goods => { CreateDefaultGoods(goods, invenGoodsList, defaultGoodsDic); });
        invenGoodsList.AddRange(defaultGoodsDic.Values);

        this.invenGoodsList = invenGoodsList;

        OnUpdateInven?.Invoke();
    }

    void CreateDefaultGoods(Goods goods, List<InvenGoods> invenGoodsList, Dictionary<int, InvenGoods> defaultGoodsDic)
    {
        GoodsType goodsType = goods.goodsType;

        switch (goodsType)
        {
            case GoodsType.CHARACTER_VOICE:
                CreateDefaultVoice(goods, invenGoodsList, defaultGoodsDic);
                break;
        }
    }

    /// <summary>
    /// For a voice item, finds the character class that owns its skin and adds that class's
    /// default-skin voice, keyed by default skin code, so two voices for one character give a
    /// single default. The default is active only when no active voice of the same characterNum
    /// exists. Later voices of that character recompute the same flag.
    /// </summary>
    void  CreateDefaultVoice(Goods goods, List<InvenGoods> invenGoodsList, Dictionary<int, InvenGoods> defaultGoodsDic)
    {
        var characterVoiceType = GameDB.product.FindCharacterVoice(goods.subType);
        if(characterVoiceType != null)
        {
            CharacterClassData defaultData = GameDB.character.FindClassDataBySkinType(characterVoiceType.p_skinCode);
            if (defaultData == null)
                return;
            //Default Goods
            CharacterVoiceType defaultVoiceType = GameDB.product.FindCharacterVoiceBySkinCode(defaultData.defaultSkinCode);

            if (defaultData != null && !defaultGoodsDic.ContainsKey(defaultData.defaultSkinCode))
            {
                InvenGoods defaultGoods = new InvenGoods(GoodsType.CHARACTER_VOICE, defaultVoiceType.p_type, 1) { amount = 1 };
                defaultGoodsDic.Add(defaultData.defaultSkinCode, defaultGoods);
            }

            if (invenGoodsList.Exists(x => x.goodsType == GoodsType.CHARACTER_VOICE
            && GameDB.character.FindClassDataBySkinType(GameDB.product.FindCharacterVoice(x.subType).p_skinCode)?.characterNum == defaultData.characterNum && x.isActivated))
                defaultGoodsDic[defaultData.defaultSkinCode].isActivated = false;
            else
                defaultGoodsDic[defaultData.defaultSkinCode].isActivated = true;
        }
    }

    /// <summary>
    /// Replaces the lab list reference outright; unlike the inventory methods, this raises no
    /// event.
    /// </summary>
    public void UpdateLabList(List<LabGoods> list)
    {
        labGoodsList = list;
    }

    /// <summary>
    /// Matches the membership by comparing subType with the enum value's name from ToString.
    /// </summary>
    public bool HasMembership(MembershipType revive)
    {
        return invenGoodsList.Exists(x => x.goodsType == GoodsType.MEMBERSHIP && x.subType == revive.ToString());
    }

    public List<InvenGoods> GetInvenGoodsList()
    {
        return invenGoodsList;
    }

    /// <summary>
    /// FindAll returns a new list, but its elements are the same InvenGoods objects held here, so
    /// changing their fields changes the inventory.
    /// </summary>
    public List<InvenGoods> GetInvenGoodsList(GoodsType goodsType)
    {
        return invenGoodsList.FindAll(x => x.goodsType == goodsType);
    }

    public InvenGoods GetInvenGoods(GoodsType goodsType, string subType)
    {
        return invenGoodsList.Find(x => x.goodsType == goodsType && x.subType == subType);
    }

    /// <summary>
    /// Returns the sound name of the active voice belonging to the given character class, or empty
    /// when the class is 0 or no active voice matches. If several match, the last one in list order
    /// wins.
    /// </summary>
    public string GetVoicePack(int characterclass)
    {
        if(characterclass == 0) // 없으면 넘어감
            return string.Empty;

        List<InvenGoods> Goodslist = GetInvenGoodsList(GoodsType.CHARACTER_VOICE);

        if (Goodslist == null)
            return string.Empty;

        CharacterClassData _data = GameDB.character.Find(characterclass);
        string soundName = string.Empty;


        Goodslist.ForEach(x =>
        {
            var charVoice = GameDB.product.FindCharacterVoice(x.subType);
            var charData = GameDB.character.FindClassDataBySkinType(charVoice.p_skinCode);

            if(_data.characterNum == charData.characterNum && x.isActivated)
                 soundName = charVoice.p_soundName;
        });

        return soundName;
    }

    public List<LabGoods> Labs
    {
        get { return labGoodsList; }
    }

    /// <summary>
    /// Returns the first lab of type NORMAL in list order, or null if there is none.
    /// </summary>
    public LabGoods GetThemeLab()
    {
        return labGoodsList.Find(x => x.labType == LabType.NORMAL);
    }

    public List<LabGoods> GetLabsByLabType(LabType labType)
    {
        return labGoodsList.FindAll(x => x.labType == labType);
    }

    public LabGoods GetLab(long labNum)
    {
        return labGoodsList.Find(x => x.labNum == labNum);
    }

    /// <summary>
    /// Upsert by labNum: any existing lab with that number is removed and the new one appended at
    /// the end.
    /// </summary>
    public void UpdateLab(LabGoods lab)
    {
        labGoodsList.RemoveAll(x => x.labNum == lab.labNum);
        labGoodsList.Add(lab);
    }

    /// <summary>
    /// Rejects a null lab and a labNum already present, logging an error for each. Use UpdateLab to
    /// overwrite an existing lab.
    /// </summary>
    public void AddLab(LabGoods lab)
    {
        if(lab == null)
        {
            AcLogger.LogError("아바타 연구실이 NULL입니다");
            return;
        }

        if (labGoodsList.Exists(x => x.labNum == lab.labNum))
        {
            AcLogger.LogError("이미 추가되어 있는 아바타 연구실입니다 {0}", lab.labNum);
            return;
        }

        labGoodsList.Add(lab);
    }

    /// <summary>
    /// Uses the first active BGM item. Falls back to "Lobby_Bgm" when none is active or the product
    /// table has no entry for its subType.
    /// </summary>
    public string LobbyBGM
    {
        get
        {
            InvenGoods goods = invenGoodsList.Find(x => x.goodsType == GoodsType.BGM && x.isActivated);
           
            if (goods != null)
            {
                BgmType bgmType = GameDB.product.FindBGM(goods.subType);

                if(bgmType != null)
                    return bgmType.p_fileName;
            }

            return "Lobby_Bgm";
        }
    }

    /// <summary>
    /// Takes the inventory items of the changed goods type from the player singleton's manager. For
    /// character voices it narrows that local copy to the changed voice's character, so other
    /// characters' voices keep their flags. The message is rebuilt to name the character.
    /// </summary>
    public void OnChange(ProductApi.PurchaseResult res)
    {
        var invenGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList(res.provideResult.invenGoods.goodsType);
        if (invenGoods == null)
        {
            AcLogger.LogError("[AcPurchaseManager.OnChange] invenGoods is null");
            return;
        }

        string msg = Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}(이)가 {1}(으)로 변경되었습니다.", res.provideResult.invenGoods.goodsType.GetName(), res.provideResult.invenGoods.GetName()));
        if (GoodsType.CHARACTER_VOICE == res.provideResult.invenGoods.goodsType)
        {
            var charVoice = GameDB.product.FindCharacterVoice(res.provideResult.invenGoods.subType);
            var characterClassData = GameDB.character.FindClassDataBySkinType(charVoice.p_skinCode);
            msg = Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}의 목소리가 {1}(으)로 변경되었습니다.", characterClassData.Name, res.provideResult.invenGoods.GetName()));
            invenGoods.RemoveAll(goods =>
            {
                var voice = GameDB.product.FindCharacterVoice(goods.subType);
                var data = GameDB.character.FindClassDataBySkinType(voice.p_skinCode);
                if (data.characterNum != characterClassData.characterNum)
                    return true;

                return false;
            });
        }

        // Exactly the items whose subType equals the chosen one become active; all others in the
        // narrowed list are deactivated.
        invenGoods.ForEach(x => x.isActivated = x.subType == res.provideResult.invenGoods.subType);

        InvenGoods findedGoods = invenGoods.Find(find => find.subType == res.provideResult.invenGoods.subType);

        // A missing target returns without saving; the activation flags changed above stay as set.
        if(findedGoods == null)
        {
            AcLogger.LogError("[AcPurchaseManager.OnChange] not founded goods || subType : " + res.provideResult.invenGoods.subType);
            return;
        }

        // Sends the narrowed list to be saved. The callback does not inspect invenResult; it
        // always shows the message and plays the equip sound.
        InvenApi.RequestSaveInven(invenGoods, (InvenApi.InvenResult invenResult) => 
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg + "\n\n" + LocalizationDB.Dynamic("Lobby_LUI/Shop_Item_PopUp_Desc/EffectItem"), AcE_MESSAGE_BOX_TYPE.OK, null);
            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_EQUIP);
        });
    }
}

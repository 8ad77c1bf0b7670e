/*
 * Builds the shop catalog from the JSON tables once, in the constructor. Products go into a plain
 * list, and each per-kind table goes into a dictionary keyed by its row's p_type. Lookups then
 * match products by goods type and subType strings, or fetch per-kind data with that subType.
 * Roulette goods stay as raw JSON rows and are converted on request. Voices and researcher titles
 * can also be found by a numeric field, through a linear scan.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using Newtonsoft.Json.Linq;

/// <summary>
/// GameDB.product: 상품과, 상품 종류별(subType) 데이터.
/// </summary>
public class ProductDB
{
    public readonly List<Product> products;
    public readonly List<BackgroundType> background;
    private readonly Dictionary<string, CharacterVoiceType> _voices;
    private readonly Dictionary<string, MonologueType> _monologues;
    private readonly Dictionary<string, AnnounceType> _announces;
    private readonly Dictionary<string, AvatarType> _avatars;
    private readonly Dictionary<string, BackgroundType> _backgrounds;
    private readonly Dictionary<string, FurnitureType> _furnitures;
    private readonly Dictionary<string, BgmType> _bgms;
    private readonly Dictionary<string, LanternType> _lanterns;
    private readonly Dictionary<string, ResearcherTitleType> _researcherTitles;
    private readonly Dictionary<string, PotentialSkillData> _potentialSkills;
    private readonly Dictionary<string, PackData> _packs;
    private readonly List<JObject> _rouletteGoods;

    public ProductDB(JObject tables)
    {
        // Every table is read here and never reloaded, so the data is fixed for the lifetime of
        // the instance.
        products = GameDB.Rows<Product>(tables, "product");
        _voices = BySubType<CharacterVoiceType>(tables, "characterVoice");
        _monologues = BySubType<MonologueType>(tables, "monologue");
        _announces = BySubType<AnnounceType>(tables, "announce");
        _avatars = BySubType<AvatarType>(tables, "avatar");
        _backgrounds = BySubType<BackgroundType>(tables, "background");
        _furnitures = BySubType<FurnitureType>(tables, "furniture");
        _bgms = BySubType<BgmType>(tables, "bgm");
        _lanterns = BySubType<LanternType>(tables, "lantern");
        _researcherTitles = BySubType<ResearcherTitleType>(tables, "researcherTitle");
        _potentialSkills = BySubType<PotentialSkillData>(tables, "potentialSkill");
        _packs = BySubType<PackData>(tables, "pack");
        _rouletteGoods = GameDB.Rows<JObject>(tables, "rouletteGoods");
        // The public list is copied from the dictionary values, so it holds one entry per distinct
        // p_type, in the dictionary's enumeration order.
        background = new List<BackgroundType>(_backgrounds.Values);
    }

    /// <summary>테이블의 행들을 각 행의 p_type (상품 subType) 으로 찾게 한다.</summary>
    private static Dictionary<string, T> BySubType<T>(JObject tables, string name)
    {
        Dictionary<string, T> dic = new Dictionary<string, T>();
        foreach (JObject row in GameDB.Rows<JObject>(tables, name))
            dic[(string)row["p_type"]] = row.ToObject<T>();
        return dic;
    }

    private static T Get<T>(Dictionary<string, T> dic, string subType) where T : class
    {
        T value;
        // A null subType or an unknown subType returns null, never an exception.
        return subType != null && dic.TryGetValue(subType, out value) ? value : null;
    }

    public Product Find(string productId)
    {
        return products.Find(x => x.productId == productId);
    }

    public Product FindType(GoodsType goodsType, string subType)
    {
        return products.Find(x => x.goods.goodsType == goodsType && x.goods.subType == subType);
    }

    public List<Product> FindAllByType(GoodsType goodsType)
    {
        return products.FindAll(x => x.goods.goodsType == goodsType);
    }

    public Product FindCharacter(int characterClass, PurchaseMethod purchaseMethod)
    {
        // The class number is compared as its decimal string, so class 7 matches only subType "7".
        // The purchase method must also match.
        return products.Find(x => x.goods.goodsType == GoodsType.CHARACTER && x.goods.subType == characterClass.ToString() && x.purchaseMethod == purchaseMethod);
    }

    public Product FindCharacterSkin(int skinType)
    {
        // Regular skins and Live2D skins share one lookup, keyed by the skin number as text.
        return products.Find(x => (x.goods.goodsType == GoodsType.CHARACTER_SKIN || x.goods.goodsType == GoodsType.LIVE2D_SKIN) && x.goods.subType == skinType.ToString());
    }

    public List<Product> FindRoulettes(PurchaseMethod purchaseMethod, int amount)
    {
        return products.FindAll(x => x.goods.goodsType == GoodsType.ROULETTE && x.purchaseMethod == purchaseMethod && x.goods.amount == amount);
    }

    /// <summary>룰렛에서 나오는 상품 (GameDB rouletteGoods 테이블의 그 룰렛의 행들).</summary>
    public List<RouletteGoods> FindRouletteGoods(AcE_ROULETTE_TYPE rouletteType)
    {
        // Matching rows are compared by the enum name and converted anew on every call, so the
        // caller gets fresh objects.
        return _rouletteGoods.FindAll(x => (string)x["rouletteType"] == rouletteType.ToString()).ConvertAll(x => x.ToObject<RouletteGoods>());
    }

    /// <summary>룰렛 일정이 열려 있는지: 그 룰렛의 상품이 있다.</summary>
    public bool CheckSchedule(AcE_ROULETTE_TYPE rouletteType)
    {
        // The schedule counts as open exactly when some roulette product's subType equals the enum
        // name.
        return products.Exists(x => x.goods.goodsType == GoodsType.ROULETTE && x.goods.subType == rouletteType.ToString());
    }

    public Product GetAglaiaPassTicket(int episode)
    {
        return FindType(GoodsType.AGLAIA_PASS, episode.ToString());
    }

    public Product GetPremiumAglaiaPassTicket(int episode)
    {
        // Episode 3 looks for subType "3_PREMIUM", while the plain pass uses "3".
        return FindType(GoodsType.AGLAIA_PASS, episode + "_PREMIUM");
    }

    public OfflineType FindOfflineGoods(string subType)
    {
        OfflineType type;
        // Enum.TryParse is case-sensitive here and returns false for null, so unknown or null text
        // gives NONE.
        return Enum.TryParse(subType, out type) ? type : OfflineType.NONE;
    }

    public CharacterVoiceType FindCharacterVoice(string subType) { return Get(_voices, subType); }

    public CharacterVoiceType FindCharacterVoiceBySkinCode(int skinCode)
    {
        // The scan returns the first match in dictionary enumeration order, or null when no voice
        // has this skin code.
        foreach (CharacterVoiceType voice in _voices.Values)
            if (voice.p_skinCode == skinCode)
                return voice;
        return null;
    }

    public MonologueType FindMonologue(string subType) { return Get(_monologues, subType); }
    public AnnounceType FindAnnounce(string subType) { return Get(_announces, subType); }
    public AvatarType FindAvatar(string subType) { return Get(_avatars, subType); }
    public BackgroundType FindBackground(string subType) { return Get(_backgrounds, subType); }
    public FurnitureType FindFurniture(string subType) { return Get(_furnitures, subType); }
    public BgmType FindBGM(string subType) { return Get(_bgms, subType); }
    public LanternType FindLantern(string subType) { return Get(_lanterns, subType); }
    public ResearcherTitleType FindResearcherTitle(string subType) { return Get(_researcherTitles, subType); }

    public ResearcherTitleType FindResearcherTitle(int code)
    {
        // Like the voice scan, this returns the first title with this code, or null.
        foreach (ResearcherTitleType title in _researcherTitles.Values)
            if (title.p_code == code)
                return title;
        return null;
    }
    public PotentialSkillData FindPotentialSkillData(string subType) { return Get(_potentialSkills, subType); }
    public PackData FindPackData(string subType) { return Get(_packs, subType); }
}

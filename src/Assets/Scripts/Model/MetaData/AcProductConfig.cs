/*
 * Maps each ProductName enum value to a private ProductMeta record. The record holds the store
 * product id, whether its art is a sprite or a texture, the resource and atlas names, and optional
 * localization-key overrides. The extension methods find the record through MetaFind, which
 * substitutes NULL_META for unmapped values. They then return a field, load art through
 * AcResourceManager, or build localized text through LocalizationDB. GetProductName goes the other
 * way: it scans the table for a product id string and caches hits in indexCache. A few range and
 * name checks classify products.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BlackSurvival.Model
{
    /// <summary>
    /// Static holder of ProductName extension methods; its lookup state is productMetaDic, built at
    /// type initialization, and indexCache, filled lazily by GetProductName.
    /// </summary>
    public static class AcProductConfig
    {
        #region Private
        /// <summary>
        /// Describes one product: identity and art fields are readonly, while the four localization
        /// overrides are set through chained setters in the table initializer and read by the Get
        /// methods, each of which falls back to a key built from productId when its override is
        /// null.
        /// </summary>
        private class ProductMeta
        {
            /// <summary>
            /// Store product id string; GetProductName matches against it and the default
            /// localization keys append it, e.g. GDGM001 gives Lobby_LUI/Shop_Item_Name/GDGM001.
            /// </summary>
            public readonly string productId;
            /// <summary>
            /// Decides which accessors are valid: Sprite entries answer GetSpriteName and GetAtlas,
            /// Texture entries answer GetTexture; asking for the other kind logs an error and
            /// returns a fallback.
            /// </summary>
            public readonly ArtResourceType artResourceType;
            /// <summary>
            /// Sprite name inside the atlas for Sprite entries, or the texture resource name for
            /// Texture entries; several entries share one name, such as Lobby_Shop_Startpack_Icon
            /// for four packs.
            /// </summary>
            public readonly string resourceName;
            public readonly string atlas; // 한 enum에 대해서 Sprite가 여러 atlas 종류로 존재할 수 있으므로 이 필드를 사용. (외부에서는 GetAtlasName 으로 이용)

            // if null == productId
            private string localizationName;
            /// <summary>
            /// Null means GetLocalizationDesc uses Lobby_LUI/Shop_Item_Desc/ plus productId; no
            /// table entry sets this override.
            /// </summary>
            private string localizationDesc;
            /// <summary>
            /// Override key for the popup description; the packs set it, and several share one key,
            /// e.g. CHARACTER_PACK and CHARACTER_PACK2 both use
            /// Lobby_LUI/Shop_Item_PopUp_Desc/CharacterPack.
            /// </summary>
            private string localizationPopupDesc;
            /// <summary>
            /// Override key for the popup tooltip; in the table only EXPERT_RESEARCH_SUPPORT sets
            /// it.
            /// </summary>
            private string localizationPopupTooltip;

            #region Creator

            // sample: Create(productId, ArtResourceType.Sprite, TextureName, AtlasName)
            public static ProductMeta Create(string productId, ArtResourceType artResourceType, string resourceName, string atlas = null)
            {
                // atlas defaults to null, which GetAtlasName returns as is and GetAtlas passes
                // straight to LoadAtlas.
                return new ProductMeta(productId, artResourceType, resourceName, atlas);
            }

            /// <summary>
            /// For products with no art of their own: a Texture entry pointing at NULL_TEXTURE with
            /// no atlas, as OBSERVER uses, so GetTexture loads the fallback texture through the
            /// normal path rather than the error branch.
            /// </summary>
            public static ProductMeta Create(string productId)
            {
                return new ProductMeta(productId, ArtResourceType.Texture, NULL_TEXTURE, null);
            }

            /// <summary>
            /// Private so instances come only through Create; it stores the four values and leaves
            /// every localization override null until a setter runs.
            /// </summary>
            private ProductMeta(string productId, ArtResourceType artResource, string resourceName, string atlas)
            {
                this.productId       = productId;
                this.artResourceType = artResource;
                this.resourceName    = resourceName;
                this.atlas           = atlas;
            }

            #endregion Creator

            #region Setter

            /// <summary>
            /// Returns this so calls chain inside the dictionary initializer; the stored value is
            /// handed to LocalizationDB.Dynamic in place of the Shop_Item_Name key, e.g.
            /// Skill_Name/6001 for the potential skills.
            /// </summary>
            public ProductMeta SetLocalizationName(string localizationName)
            {
                this.localizationName = localizationName;
                return this;
            }

            // 아직 사용하는 곳이 없지만 로컬라이제이션 데이터셋에 desc 데이터가 추가될 수 있으니 기능 추가
            public ProductMeta SetLocalizationDesc(string localizationDesc)
            {
                this.localizationDesc = localizationDesc;
                return this;
            }

            // GetLocalizationPopupDesc 참조
            public ProductMeta SetLocalizationPopupDesc(string localizationPopupDesc)
            {
                this.localizationPopupDesc = localizationPopupDesc;
                return this;
            }

            // GetLocalizationPopupTooltip참조
            public ProductMeta SetLocalizationPopupTooltip(string localizationPopupTooltip)
            {
                this.localizationPopupTooltip = localizationPopupTooltip;
                return this;
            }

            #endregion Setter

            #region Getter

            /// <summary>
            /// Loads resourceName through AcResourceManager; on a null result it logs and returns
            /// whatever loading NULL_TEXTURE yields, so a missing texture shows the shared fallback
            /// instead.
            /// </summary>
            public Texture2D GetTexture2D()
            {
                Texture2D texture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D(resourceName);
                if (texture != null)
                {
                    return texture;
                }

                AcLogger.LogError("[ProductMeta.GetTexture2D] {0} is not valid resource.", resourceName);
                return AcSingleton<AcResourceManager>.Instance.LoadTexture2D(NULL_TEXTURE);
            }

            /// <summary>
            /// Loads the atlas named by the atlas field; unlike GetTexture2D there is no fallback,
            /// so a failed load logs (printing NULL when the field is null) and returns null, which
            /// callers have to handle.
            /// </summary>
            public UIAtlas GetAtlas()
            {
                UIAtlas atlasComponent = AcSingleton<AcResourceManager>.Instance.LoadAtlas(atlas);
                if (atlasComponent != null)
                {
                    return atlasComponent;
                }

                AcLogger.LogError("[ProductMeta.GetTexture2D] {0} is not valid resource.", atlas != null ? atlas : "NULL");
                return null;
            }

            /// <summary>
            /// Uses the override key when set, otherwise Lobby_LUI/Shop_Item_Name/ plus productId;
            /// e.g. GEM_250 has no override and resolves Lobby_LUI/Shop_Item_Name/GMIP001, while
            /// BEGINNERS_PACK passes its override string instead.
            /// </summary>
            public string GetLocalizationName() => localizationName != null 
                                                 ? LocalizationDB.Dynamic(localizationName) 
                                                 : LocalizationDB.Dynamic("Lobby_LUI/Shop_Item_Name/" + productId);

            public string GetLocalizationDesc() => localizationDesc != null
                                                 ? LocalizationDB.Dynamic(localizationDesc)
                                                 : LocalizationDB.Dynamic("Lobby_LUI/Shop_Item_Desc/" + productId);

            /// <summary>
            /// Same override-or-default rule with the Shop_Item_PopUp_Desc prefix; for NULL_META
            /// the productId is empty, so the default key ends at the slash.
            /// </summary>
            public string GetLocalizationPopupDesc() => localizationPopupDesc != null
                                                      ? LocalizationDB.Dynamic(localizationPopupDesc)
                                                      : LocalizationDB.Dynamic("Lobby_LUI/Shop_Item_PopUp_Desc/" + productId);

            public string GetLocalizationPopupTooltip()  => localizationPopupTooltip != null
                                                          ? LocalizationDB.Dynamic(localizationPopupTooltip)
                                                          : LocalizationDB.Dynamic("Lobby_LUI/Shop_Item_PopUp_Tooltip/" + productId);

            /// <summary>
            /// Returns the key itself, not the text, chosen the same way as
            /// GetLocalizationPopupTooltip; for AR002 the override equals the default key, so the
            /// result matches what the fallback would build.
            /// </summary>
            public string GetLocalizationPopupTooltipKey() => localizationPopupTooltip != null
                    ? localizationPopupTooltip
                    : "Lobby_LUI/Shop_Item_PopUp_Tooltip/" + productId;
            #endregion Getter
        }
        #endregion Private


        #region ProductName.Method
        // enum ProductName에 대한 정보를 얻기 쉽도록 게터 메서드 제공
        // 잘못된 키로 조회해도 assert 대신 NULL_META 를 돌려주는 defensive programming 방식 처리

        static readonly ProductMeta NULL_META = ProductMeta.Create(string.Empty, ArtResourceType.Texture, NULL_TEXTURE);

        /// <summary> enum ProductName 과 ProductMeta 연결, meta 데이터 조회 </summary> <returns> Invalid key 로 ProductMeta 형을 조회하고자 하면 NULL_META 를 반환 </returns>
        static ProductMeta MetaFind(this ProductName productName)
        {
            // TryGetValue keeps an unmapped enum value, such as an integer cast to ProductName,
            // from throwing; callers then see NULL_META: empty productId, Texture type,
            // NULL_TEXTURE and null atlas.
            return productMetaDic.TryGetValue(productName, out ProductMeta meta) ? meta : NULL_META;
        }

        /// <summary> enum ProductName 에 매칭되는 ProductID를 얻어냄 </summary><returns>없는 productName이면 빈 문자열 반환</returns>
        public static string GetProductId(this ProductName productName)
        {
            // Returns the empty string for unmapped values and also for NONE, since NONE maps to
            // NULL_META itself.
            return MetaFind(productName).productId;
        }

        // 특정 products 종류의 리소스가 Sprite 인지 Texture 인지 확인.
        // 스프라이트와 텍스쳐 중 하나만 사용하기 때문에 sprite 경로 정보는 없을 수 있다.
        public static ArtResourceType GetArtResourceType(this ProductName productName)
        {
            // Unmapped values report Texture, so the sprite-only accessors below refuse them.
            return MetaFind(productName).artResourceType;
        }

        // sprite에 대하여 sprite 이름을 가져오기 위한 getter.
        public static string GetSpriteName(this ProductName productName)
        {
            ProductMeta meta = MetaFind(productName);
            // Texture entries, including NULL_META, log and return the empty string instead of a
            // texture name, keeping the two resource kinds apart.
            if (meta.artResourceType == ArtResourceType.Texture)
            {
                AcLogger.LogError("[ProductConfig.GetSpriteName] {0} is Texture. There is no sprite name", productName);
                return string.Empty;
            }

            // Sprite entries return resourceName, the sprite to look up in the atlas that
            // GetAtlasName and GetAtlas refer to.
            return meta.resourceName;
        }

        // texture에 대하여 texture 자체를 가져오기 위한 getter.
        public static Texture2D GetTexture(this ProductName productName)
        {
            ProductMeta meta = MetaFind(productName);
            // Asking a Sprite entry for a texture logs and loads NULL_TEXTURE directly, the same
            // fallback GetTexture2D uses when loading fails.
            if (meta.artResourceType == ArtResourceType.Sprite)
            {
                AcLogger.LogError("[ProductConfig.GetTexture] {0} is Sprite. There is no Texture2D resource", productName);
                return AcSingleton<AcResourceManager>.Instance.LoadTexture2D(NULL_TEXTURE);
            }

            // Texture entries, including NULL_META and OBSERVER, reach GetTexture2D, which applies
            // its own fallback if loading fails.
            return meta.GetTexture2D();
        }

        // 스프라이트에 대하여 atlas를 가져오기 위한 getter.
        public static UIAtlas GetAtlas(this ProductName productName)
        {
            ProductMeta meta = MetaFind(productName);
            // Texture entries, unmapped values and NONE log and return null here before any atlas
            // load is tried.
            if (meta.artResourceType == ArtResourceType.Texture)
            {
                AcLogger.LogError("[ProductConfig.GetAtlas] {0} is Texture. There is no atlas", productName);
                return null;
            }

            return meta.GetAtlas();
        }

        public static string GetAtlasName(this ProductName productName)
        {
            // Reads the field without the type check the other getters make, so Texture entries
            // return null, Create's default, without logging.
            return MetaFind(productName).atlas;
        }

        // 로컬라이징 명칭, 설명을 얻어 가도록.
        public static string GetLocalizationName(this ProductName productName) => MetaFind(productName).GetLocalizationName();
        /// <summary>
        /// Each wrapper resolves the meta first, so unmapped values get NULL_META's default keys
        /// built from an empty productId.
        /// </summary>
        public static string GetLocalizationDesc(this ProductName productName) => MetaFind(productName).GetLocalizationDesc();
        public static string GetLocalizationPopupDesc(this ProductName productName) => MetaFind(productName).GetLocalizationPopupDesc();
        public static string GetLocalizationPopupTooltip(this ProductName productName) => MetaFind(productName).GetLocalizationPopupTooltip();
        public static string GetLocalizationPopupTooltipKey(this ProductName productName) => MetaFind(productName).GetLocalizationPopupTooltipKey();

        #endregion ProductName.Method

        #region string.Method
        /// <summary>
        /// Reverse lookup from product id to ProductName: cache hit first, otherwise a linear scan
        /// of productMetaDic that caches the match; an id absent from the table returns NONE and is
        /// not cached, so repeated misses rescan every entry.
        /// </summary>
        public static ProductName GetProductName(string productId)
        {
            // A null productId makes ContainsKey throw ArgumentNullException before any scan.
            if (indexCache.ContainsKey(productId))
                return indexCache[productId];

            // 캐시 없음. 생성 후 리턴
            var it = productMetaDic.GetEnumerator();
            while (it.MoveNext())
            {
                // string.Equals here is ordinal and case-sensitive; an empty id matches
                // NULL_META's empty productId, so it resolves to NONE and is cached like any other
                // hit.
                if (it.Current.Value.productId.Equals(productId))
                {
                    // Add cannot collide because ContainsKey just found this id absent from
                    // indexCache.
                    indexCache.Add(productId, it.Current.Key);
                    return it.Current.Key;
                }
            }

            // 없는거면 NONE
            return ProductName.NONE;
        }
        #endregion string.Method

        #region Meta static data

        /// <summary>
        /// Atlas names used by the table: ATLAS_LOBBY_UI_4th for most shop items, ATLAS_POTENTIAL
        /// for the skill icons, ATLAS_COMMON for ICE_BOX, INVENTORY_EXTENDER, the single vote
        /// tokens and the tournament tickets.
        /// </summary>
        const string ATLAS_COMMON = "Common";
        const string ATLAS_POTENTIAL = "PotentialIcons";
        const string ATLAS_LOBBY_UI_4th = "LobbyUI_4th";

        /// <summary>
        /// NULL_TEXTURE is a const, so NULL_META and the table can use it although declared above;
        /// NULL_META is a static readonly field placed textually before productMetaDic, and C# runs
        /// static initializers in text order, so the NONE entry receives the built instance; moving
        /// NULL_META below the table would store null there.
        /// </summary>
        const string NULL_TEXTURE = "rainbow";

        /// <summary> productId, Atlas, spriteName 연결 정보 보유 </summary>
        static readonly Dictionary<ProductName, ProductMeta> productMetaDic = new Dictionary<ProductName, ProductMeta>()
        {
            { ProductName.NONE, NULL_META },

            { ProductName.GOLD_5600, ProductMeta.Create("GDGM001", ArtResourceType.Sprite, "Lobby_Shop_Item_GDGM001", ATLAS_LOBBY_UI_4th) },
            { ProductName.GOLD_31500, ProductMeta.Create("GDGM002", ArtResourceType.Sprite, "Lobby_Shop_Item_GDGM002", ATLAS_LOBBY_UI_4th) },
            { ProductName.GOLD_70000, ProductMeta.Create("GDGM003", ArtResourceType.Sprite, "Lobby_Shop_Item_GDGM003", ATLAS_LOBBY_UI_4th) },
            { ProductName.GOLD_154000, ProductMeta.Create("GDGM004", ArtResourceType.Sprite, "Lobby_Shop_Item_GDGM004", ATLAS_LOBBY_UI_4th) },
            { ProductName.GEM_250, ProductMeta.Create("GMIP001", ArtResourceType.Sprite, "Lobby_Shop_Item_GMIP001", ATLAS_LOBBY_UI_4th) },
            { ProductName.GEM_500, ProductMeta.Create("GMIP002", ArtResourceType.Sprite, "Lobby_Shop_Item_GMIP002", ATLAS_LOBBY_UI_4th) },
            { ProductName.GEM_1200, ProductMeta.Create("GMIP003", ArtResourceType.Sprite, "Lobby_Shop_Item_GMIP003", ATLAS_LOBBY_UI_4th) },
            { ProductName.GEM_2500, ProductMeta.Create("GMIP004", ArtResourceType.Sprite, "Lobby_Shop_Item_GMIP004", ATLAS_LOBBY_UI_4th) },
            { ProductName.GEM_6500, ProductMeta.Create("GMIP005", ArtResourceType.Sprite, "Lobby_Shop_Item_GMIP005", ATLAS_LOBBY_UI_4th) },
            { ProductName.GEM_14000, ProductMeta.Create("GMIP006", ArtResourceType.Sprite, "Lobby_Shop_Item_GMIP006", ATLAS_LOBBY_UI_4th) },

            { ProductName.BEGINNERS_PACK, ProductMeta.Create("PKIP001", ArtResourceType.Sprite, "Lobby_Shop_Startpack_Icon", ATLAS_LOBBY_UI_4th)
                                                     .SetLocalizationName("스타터팩")
                                                     .SetLocalizationPopupDesc("Lobby_LUI/Shop_Item_PopUp_Desc/StarterPack") },

            { ProductName.CHARACTER_PACK,    ProductMeta.Create("PKIP002", ArtResourceType.Sprite, "Lobby_Shop_Characterpack_Icon", ATLAS_LOBBY_UI_4th)
                                                     .SetLocalizationName("캐릭터팩")
                                                     .SetLocalizationPopupDesc("Lobby_LUI/Shop_Item_PopUp_Desc/CharacterPack") },

            { ProductName.CHARACTER_PACK2, ProductMeta.Create("PKIP003", ArtResourceType.Sprite, "Lobby_Shop_Characterpack_Icon", ATLAS_LOBBY_UI_4th)
                                                        .SetLocalizationName("캐릭터팩")
                                                        .SetLocalizationPopupDesc("Lobby_LUI/Shop_Item_PopUp_Desc/CharacterPack") },

            { ProductName.NEW_CHARACTER_PACK, ProductMeta.Create("PKNC046", ArtResourceType.Sprite, "Lobby_Shop_Characterpack_Icon", ATLAS_LOBBY_UI_4th)
                                                        .SetLocalizationName("캐릭터팩")
                                                        .SetLocalizationPopupDesc("Lobby_LUI/Shop_Item_PopUp_Desc/NewCharacterPack") },

            { ProductName.LEAGUE_UP_HORSE,   ProductMeta.Create("PLUHR001", ArtResourceType.Sprite, "Lobby_Shop_Startpack_Icon", ATLAS_LOBBY_UI_4th)
                                                        .SetLocalizationName("말 승급 패키지")
                                                        .SetLocalizationPopupDesc("Lobby_LUI/Shop_Item_PopUp_Desc/HorsePack") },

            { ProductName.LEAGUE_UP_BUFFALO, ProductMeta.Create("PLUBF001", ArtResourceType.Sprite, "Lobby_Shop_Startpack_Icon", ATLAS_LOBBY_UI_4th)
                                                        .SetLocalizationName("물소 승급 패키지")
                                                        .SetLocalizationPopupDesc("Lobby_LUI/Shop_Item_PopUp_Desc/BuffaloPack") },

            { ProductName.LEAGUE_UP_ELEPHANT, ProductMeta.Create("PLUEP001", ArtResourceType.Sprite, "Lobby_Shop_Startpack_Icon", ATLAS_LOBBY_UI_4th)
                                                        .SetLocalizationName("코끼리 승급 패키지")
                                                        .SetLocalizationPopupDesc("Lobby_LUI/Shop_Item_PopUp_Desc/ElephantPack") },

            { ProductName.LEAGUE_UP_WOLF, ProductMeta.Create("PLUW001", ArtResourceType.Sprite, "Lobby_Shop_Startpack_Icon", ATLAS_LOBBY_UI_4th)
                                                        .SetLocalizationName("늑대 승급 패키지")
                                                        .SetLocalizationPopupDesc("Lobby_LUI/Shop_Item_PopUp_Desc/WolfPack") },

            { ProductName.LEAGUE_UP_LION, ProductMeta.Create("PLUL001", ArtResourceType.Sprite, "Lobby_Shop_Leaguetpack_Icon", ATLAS_LOBBY_UI_4th)
                                                        .SetLocalizationName("사자 승급 패키지")
                                                        .SetLocalizationPopupDesc("Lobby_LUI/Shop_Item_PopUp_Desc/LionPack") },

            { ProductName.LEAGUE_UP_BEAR, ProductMeta.Create("PLUB001", ArtResourceType.Sprite, "Lobby_Shop_Leaguetpack_Icon", ATLAS_LOBBY_UI_4th)
                                                        .SetLocalizationName("곰 승급 패키지")
                                                        .SetLocalizationPopupDesc("Lobby_LUI/Shop_Item_PopUp_Desc/BearPack") },

            { ProductName.GOLD_BOOSTER_GAME_10, ProductMeta.Create("GBGM001", ArtResourceType.Sprite, "Lobby_Shop_Item_GBGM001", ATLAS_LOBBY_UI_4th) },
            { ProductName.GOLD_BOOSTER_GAME_100, ProductMeta.Create("GBGM002", ArtResourceType.Sprite, "Lobby_Shop_Item_GBGM002", ATLAS_LOBBY_UI_4th) },
            { ProductName.GOLD_BOOSTER_TIME_24H, ProductMeta.Create("GBGM003", ArtResourceType.Sprite, "Lobby_Shop_Item_GBGM001", ATLAS_LOBBY_UI_4th) },
            { ProductName.GOLD_BOOSTER_TIME_240H, ProductMeta.Create("GBGM004", ArtResourceType.Sprite, "Lobby_Shop_Item_GBGM002", ATLAS_LOBBY_UI_4th) },

            { ProductName.LEAGUE_RANK_BOOSTER_GAME_10, ProductMeta.Create("EBGM001", ArtResourceType.Sprite, "Lobby_Shop_Item_EBGM001", ATLAS_LOBBY_UI_4th) },
            { ProductName.LEAGUE_RANK_BOOSTER_GAME_100, ProductMeta.Create("EBGM002", ArtResourceType.Sprite, "Lobby_Shop_Item_EBGM002", ATLAS_LOBBY_UI_4th) },
            { ProductName.LEAGUE_RANK_BOOSTER_TIME_24H, ProductMeta.Create("EBGM003", ArtResourceType.Sprite, "Lobby_Shop_Item_EBGM001", ATLAS_LOBBY_UI_4th) },
            { ProductName.LEAGUE_RANK_BOOSTER_TIME_240H, ProductMeta.Create("EBGM004", ArtResourceType.Sprite, "Lobby_Shop_Item_EBGM002", ATLAS_LOBBY_UI_4th) },

            { ProductName.REVIVE_1000, ProductMeta.Create("RVIP001", ArtResourceType.Sprite, "Common_Icon_ArsBe", ATLAS_LOBBY_UI_4th) },
            { ProductName.NICKNAME_CHANGE, ProductMeta.Create("NCGM001", ArtResourceType.Sprite, "Lobby_Shop_Item_NCGM001", ATLAS_LOBBY_UI_4th) },
            { ProductName.RESEARCH_SUPPORT, ProductMeta.Create("AR001", ArtResourceType.Sprite, "Common_Icon_RSupport", ATLAS_LOBBY_UI_4th) },
            { ProductName.EXPERT_RESEARCH_SUPPORT, ProductMeta.Create("AR002", ArtResourceType.Sprite, "Common_Icon_ExpertRSupport", ATLAS_LOBBY_UI_4th)
                                                              .SetLocalizationPopupTooltip("Lobby_LUI/Shop_Item_PopUp_Tooltip/AR002") }, // 특히 AR002는 Tooltip을 항목별로 표시하기 위해서 If문으로 구분하는게 아니라 기본값 Advantage.Tooltip_2 조건으로 하기 위해서
            { ProductName.TOURNAMENT_TICKET_SUPPORT, ProductMeta.Create("TTS001", ArtResourceType.Sprite, "TournamentMembership", ATLAS_LOBBY_UI_4th) },

            { ProductName.POTENTIAL_SKILL_FINDBREAD, ProductMeta.Create("PTSK001", ArtResourceType.Sprite, "SkillIcon_6001", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6001") },
            { ProductName.POTENTIAL_SKILL_AMBUSH, ProductMeta.Create("PTSK002", ArtResourceType.Sprite, "SkillIcon_6002", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6002") },
            { ProductName.POTENTIAL_SKILL_DETECT, ProductMeta.Create("PTSK003", ArtResourceType.Sprite, "SkillIcon_6003", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6003") },
            { ProductName.POTENTIAL_SKILL_COUNTER, ProductMeta.Create("PTSK004", ArtResourceType.Sprite, "SkillIcon_6004", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6004") },
            { ProductName.POTENTIAL_SKILL_ACCELATE, ProductMeta.Create("PTSK005", ArtResourceType.Sprite, "SkillIcon_6005", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6005") },
            { ProductName.POTENTIAL_SKILL_FINDBULLET, ProductMeta.Create("PTSK006", ArtResourceType.Sprite, "SkillIcon_6006", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6006") },
            { ProductName.POTENTIAL_SKILL_FINDARROW, ProductMeta.Create("PTSK007", ArtResourceType.Sprite, "SkillIcon_6007", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6007") },
            { ProductName.POTENTIAL_SKILL_CHASE, ProductMeta.Create("PTSK008", ArtResourceType.Sprite, "SkillIcon_6008", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6008") },
            { ProductName.POTENTIAL_SKILL_PROVOKE, ProductMeta.Create("PTSK101", ArtResourceType.Sprite, "SkillIcon_6301", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6301")},
            { ProductName.POTENTIAL_SKILL_ADAPTATION, ProductMeta.Create("PTSK102", ArtResourceType.Sprite, "SkillIcon_6302", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6302")},
            { ProductName.POTENTIAL_SKILL_WIDE_HEAL, ProductMeta.Create("PTSK103", ArtResourceType.Sprite, "SkillIcon_6303", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6303")},
            { ProductName.POTENTIAL_SKILL_POACH, ProductMeta.Create("PTSK104", ArtResourceType.Sprite, "SkillIcon_6304", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6304")},
            { ProductName.POTENTIAL_SKILL_FEVER, ProductMeta.Create("PTSK105", ArtResourceType.Sprite, "SkillIcon_6305", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6305")},
            { ProductName.POTENTIAL_SKILL_RESTORATION, ProductMeta.Create("PTSK106", ArtResourceType.Sprite, "SkillIcon_6009", ATLAS_POTENTIAL).SetLocalizationName("Skill_Name/6009")},

            { ProductName.LIGHT_LUNCH_BOX, ProductMeta.Create("SBGD001", ArtResourceType.Sprite, "Lobby_Shop_Item_SBGD001", ATLAS_LOBBY_UI_4th) },
            { ProductName.SUPPLY_BOX_OFFENCE, ProductMeta.Create("SBGM001", ArtResourceType.Sprite, "Lobby_Shop_Item_SBGM001", ATLAS_LOBBY_UI_4th) },
            { ProductName.SUPPLY_BOX_DEFENCE, ProductMeta.Create("SBGM002", ArtResourceType.Sprite, "Lobby_Shop_Item_SBGM002", ATLAS_LOBBY_UI_4th) },
            { ProductName.ICE_BOX, ProductMeta.Create("SBGM003", ArtResourceType.Sprite, "Lobby_Shop_Item_SBGM003", ATLAS_COMMON) },

            { ProductName.INVENTORY_EXTENDER, ProductMeta.Create("IEGD001", ArtResourceType.Sprite, "Lobby_Shop_Item_IEGD001", ATLAS_COMMON) },
            { ProductName.OBSERVER, ProductMeta.Create("OBSE001") },

            { ProductName.DALIY_CHARACTER_EXP, ProductMeta.Create("DCE25", ArtResourceType.Sprite, "Lobby_Shop_Icon_Confidencesyringe", ATLAS_LOBBY_UI_4th) },
            { ProductName.DALIY_GOLD_1000, ProductMeta.Create("DSG1000", ArtResourceType.Sprite, "Lobby_Shop_Item_GDGM001", ATLAS_LOBBY_UI_4th) },
            { ProductName.DALIY_EM_3, ProductMeta.Create("DEM3", ArtResourceType.Sprite, "Common_Icon_Experimental_memory", ATLAS_LOBBY_UI_4th) },

            // 시즌 투표권 사용 Product
            { ProductName.SEASON_VOTE_BY_GEM_1, ProductMeta.Create("SVGM001", ArtResourceType.Sprite, "Common_VoteToken", ATLAS_COMMON) },
            { ProductName.SEASON_VOTE_BY_GOLD_1, ProductMeta.Create("SVGD001", ArtResourceType.Sprite, "Common_VoteToken", ATLAS_COMMON) },
            { ProductName.SEASON_VOTE_BY_BEAR_POINT_1, ProductMeta.Create("SVBP001", ArtResourceType.Sprite, "Common_VoteToken", ATLAS_COMMON) },

            { ProductName.SEASON_VOTE_BY_GEM_10, ProductMeta.Create("SVGM002", ArtResourceType.Sprite, "Lobby_Shop_Item_SV002", ATLAS_LOBBY_UI_4th) },
            { ProductName.SEASON_VOTE_BY_GOLD_10, ProductMeta.Create("SVGD002", ArtResourceType.Sprite, "Lobby_Shop_Item_SV002", ATLAS_LOBBY_UI_4th) },
            { ProductName.SEASON_VOTE_BY_BEAR_POINT_10, ProductMeta.Create("SVBP002", ArtResourceType.Sprite, "Lobby_Shop_Item_SV002", ATLAS_LOBBY_UI_4th) },

            { ProductName.SEASON_VOTE_BY_GEM_100, ProductMeta.Create("SVGM003", ArtResourceType.Sprite, "Lobby_Shop_Item_SV003", ATLAS_LOBBY_UI_4th) },
            { ProductName.SEASON_VOTE_BY_GOLD_100, ProductMeta.Create("SVGD003", ArtResourceType.Sprite, "Lobby_Shop_Item_SV003", ATLAS_LOBBY_UI_4th) },
            { ProductName.SEASON_VOTE_BY_BEAR_POINT_100, ProductMeta.Create("SVBP003", ArtResourceType.Sprite, "Lobby_Shop_Item_SV003", ATLAS_LOBBY_UI_4th) },

            { ProductName.EXPERIMENT_MEMORY_500, ProductMeta.Create("EMIP001", ArtResourceType.Sprite, "Common_Icon_Experimental_memory", ATLAS_LOBBY_UI_4th) },
            { ProductName.EXPERIMENT_MEMORY_2000, ProductMeta.Create("EMIP002", ArtResourceType.Sprite, "Common_Icon_Experimental_memory_02", ATLAS_LOBBY_UI_4th) },
            { ProductName.EXPERIMENT_MEMORY_5000, ProductMeta.Create("EMIP003", ArtResourceType.Sprite, "Common_Icon_Experimental_memory_03", ATLAS_LOBBY_UI_4th) },

            { ProductName.TOURNAMENT_TICKET_1, ProductMeta.Create("TT001", ArtResourceType.Sprite, "Tournament_Ticket", ATLAS_COMMON) },
            { ProductName.TOURNAMENT_TICKET_10, ProductMeta.Create("TT010", ArtResourceType.Sprite, "Tournament_Ticket_02", ATLAS_COMMON) },
        };

        // productId 문자열로 ProductName 을 찾은 결과를 캐싱.
        static Dictionary<string, ProductName> indexCache = new Dictionary<string, ProductName>();
        #endregion Meta static data


        #region product checker

        // 시즌 투표권 상품인지 확인
        public static bool needCheckAvailable(this ProductName name)
        {
            // Compares underlying enum values inclusively, so the answer depends on declaration
            // order in ProductName: any member whose value lies between the two bounds passes,
            // whether or not it is a vote product.
            return (name >= ProductName.SEASON_VOTE_BY_GEM_1 && name <= ProductName.SEASON_VOTE_BY_BEAR_POINT_100);
        }

        /// <summary> 리그 승급 패키지 상품인지 확인 </summary>
        public static bool IsLeagueUpProduct(this ProductName productName)
        {
            // Same inclusive value range bounded by LEAGUE_UP_HORSE and LEAGUE_UP_BEAR; which of
            // BUFFALO, ELEPHANT, WOLF and LION fall inside depends on their values in ProductName.
            return (productName >= ProductName.LEAGUE_UP_HORSE && productName <= ProductName.LEAGUE_UP_BEAR);
        }

        public static bool IsMembershipProduct(this ProductName name)
        {
            // Matches by member name, not by value: true only when some MembershipType member is
            // spelled exactly like this ProductName member; each call walks MembershipType values,
            // converting each to a string, until one matches.
            return AcEnum.GetValues<MembershipType>().Exists(x => x.ToString() == name.ToString());
        }
        #endregion product checker
    }
}

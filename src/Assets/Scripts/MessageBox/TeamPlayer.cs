/*
 * Holds one teammate's status as read by Newtonsoft.Json, with short JSON keys mapped onto
 * readable fields. skillNum and lastSearchResult have no attribute and bind by their own names,
 * and equipments is excluded from JSON. The texture properties look up the character database by
 * activeSkinType on every access.
 */
using Newtonsoft.Json;
using BlackSurvival.Model;

using UnityEngine;

public class TeamPlayer
{
    [JsonProperty("nik")]
    public string nickName;

    [JsonProperty("unm")]
    public int userNumber;

    [JsonProperty("ast")]
    public int activeSkinType;

    public int skillNum;

    [JsonProperty("chp")]
    public float hp;

    [JsonProperty("mhp")]
    public float totalHp;

    [JsonProperty("exp")]
    public float exp;

    [JsonProperty("lvl")]
    public int level;

    [JsonProperty("ftp")]
    public int fieldType;

    [JsonProperty("wpt")]
    public int weaponType;

    [JsonProperty("sly")]
    public bool isSlayer;

    [JsonProperty("vgr")]
    public VeteranGrade veteranGrade;

    [JsonIgnore]
    public Equipments equipments;

    public UpdateTeamSearchResultNoti lastSearchResult;

    /// <summary>
    /// isFullTexture picks the full skin texture instead of the profile sprite.
    /// </summary>
    public Texture2D GetTexture(bool isFullTexture)
    {
        if (isFullTexture)
        {
            return fullTexture;
        }
        return profileTexture;
    }

    public Texture2D profileTexture { get { return GameDB.character.GetProfileSprite(activeSkinType); } }

    Texture2D fullTexture { get { return GameDB.character.GetSkinTexture(activeSkinType); } }

    public Texture2D eventTexture { get { return GameDB.character.GetEventStatTexture(activeSkinType); } }
}

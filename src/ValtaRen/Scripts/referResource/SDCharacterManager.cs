/*
 * Keeps a cache of SD avatar objects, one per avatar code, placed under this object and tagged
 * with the lab they belong to. Replace hides every cached avatar and re-adds those listed for a
 * lab, reusing cached objects instead of instantiating again. Hiding or removing an avatar never
 * destroys its object. Availability and existence checks look only at active objects. Commit
 * rebuilds the lab's avatar component list from the active cache, saves it to the server and
 * updates the local inventory on success.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

public class SDCharacterManager : SingletonMonoBehaviour<SDCharacterManager>
{
    public UnityEngine.GameObject sd_prefab;

    private List<AvatarInfo> cacheAvatars = new List<AvatarInfo>();
    public List<EventDelegate> onAvatarListUpdate = new List<EventDelegate>();
    public List<UnityEngine.GameObject> testSkins;
    /// <summary>
    /// Lab that AddAvatar assigns to new or reused avatars; Replace sets it.
    /// </summary>
    private long currentLabNum;

    /// <summary>
    /// Per-lab cap on active avatars, checked by IsAvailableInLab.
    /// </summary>
    private const int MAX_AVATAR_COUNT = 4;

    private void Awake()
    {
    }

    public void Replace(long labNum, List<LabComponentGoods> avatarGoods)
    {
        Clear();
        currentLabNum = labNum;

        if (avatarGoods != null && avatarGoods.Count > 0)
        {
            // Listeners on onAvatarListUpdate run once per avatar added, not once after the whole
            // list. Goods whose subType has no avatar type are skipped.
            avatarGoods.ForEach((goods) =>
            {
                AvatarType avatarType = GameDB.product.FindAvatar(goods.subType);
                if (avatarType != null)
                {
                    AddAvatar(avatarType);
                    EventDelegate.Execute(onAvatarListUpdate);
                }
            });
        }
    }

    public void AddAvatar(AvatarType avatar)
    {
        var avatarCode = avatar.p_code;

        // A cached avatar is moved to the current lab, shown and reset instead of being rebuilt.
        if (cacheAvatars.Exists(x => x.avatar.p_code == avatarCode))
        {
            var avatarInfo = cacheAvatars.Find(x => x.avatar.p_code == avatarCode);
            avatarInfo.labNum = currentLabNum;
            avatarInfo.gameObject.SetActive(true);
            avatarInfo.character.ResetAvatar();
        }
        else
        {
            var go = NGUITools.AddChild(gameObject, sd_prefab);
            go.name = string.Format("SD_Character_{0}", avatarCode);
            SDCharacter character = AcGameObject.FindComponent<SDCharacter>(go.transform, "Character");
            // If the character cannot be created from this avatar type, the new object is
            // destroyed, nothing is cached, and a localized error box is shown.
            if (character.Create(avatar))
                cacheAvatars.Add(new AvatarInfo(currentLabNum, avatar, go.transform, character));
            else
            {
                UnityEngine.Object.Destroy(go);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("문제가 발생하여 아바타 배치를 할 수 없습니다."), AcE_MESSAGE_BOX_TYPE.OK);
            }
        }
    }

    public bool IsAvailableInLab(long labNum)
    {
        if (cacheAvatars == null)
        {
            throw new System.NullReferenceException();
        }

        // Example: three active avatars in the lab give true and four give false. Inactive cached
        // avatars do not count.
        var availables = cacheAvatars.FindAll(x => x.labNum == labNum && x.gameObject.activeSelf);
        return availables.Count < MAX_AVATAR_COUNT;
    }
    public void ResetCurrent()
    {
        cacheAvatars.ForEach((x) =>
        {
            // Only visible avatars that are in the middle of an action are reset.
            if (x.gameObject != null && x.character != null && (x.gameObject.activeSelf && x.character.IsActioning))
            {
                x.character.ResetAvatar();
            }

        });
    }

    public void RemoveAvater(int avatarCode)
    {
        if (cacheAvatars.Exists(x => x.avatar.p_code == avatarCode))
        {
            var avatarInfo = cacheAvatars.Find(x => x.avatar.p_code == avatarCode);
            // Clearing sets labNum to 0, and hiding keeps the object cached so AddAvatar can reuse
            // it.
            avatarInfo.Clear();
            avatarInfo.gameObject.SetActive(false);
            EventDelegate.Execute(onAvatarListUpdate);
        }
        else
        {
            AcLogger.LogWarning("{0}은 cacheAvatars에 포함되어 있지 않습니다", avatarCode);
        }
    }
    public void Clear()
    {
        foreach (var avater in cacheAvatars)
        {
            if (avater.gameObject.activeSelf)
            {
                avater.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Looks the avatar up by its code alone and reports whether its cached object is active.
    /// </summary>
    public bool Exist(long labNum, int avatarCode)
    {
        if (cacheAvatars == null)
        {
            return false;
        }
        if (!cacheAvatars.Exists(x => x.avatar.p_code == avatarCode))
        {
            return false;
        }
        return cacheAvatars.Find(x => x.avatar.p_code == avatarCode).gameObject.activeSelf;
    }

    public void Commit(long labNum)
    {
        LabGoods lab = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetLab(labNum);

        if (lab == null)
        {
            AcLogger.DebugRed("null");
            return;
        }

        // All avatar components are dropped from the lab and rebuilt from this lab's active cached
        // avatars, using the inventory goods of each avatar type. This changes the local lab
        // object before the save request returns.
        if (lab.labComponentList != null)
        {
            lab.labComponentList.RemoveAll(x => x.goodsType == GoodsType.AVATAR);
        }
        cacheAvatars.ForEach((x) =>
        {
            if (x.labNum == labNum && x.gameObject.activeSelf && x.avatar != null)
            {
                Goods avatarGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(GoodsType.AVATAR, x.avatar.p_type);
                lab.AddComponent(labNum, avatarGoods);
            }
        });

        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        // The loading indicator is hidden on both outcomes. On error the local inventory is not
        // updated.
        RequestDelegate.request<InvenApi.LabResult>(InvenApi.SaveLab(lab), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            AcSingleton<AcPlayerInfo>.Instance.p_invenManager.UpdateLab(lab);
        });
    }
}
/// <summary>
/// Cache entry that ties an avatar type to its spawned object, its character component and its lab.
/// </summary>
public class AvatarInfo
{
    public long labNum;
    public AvatarType avatar;
    public UnityEngine.Transform transform;
    public SDCharacter character;
    public bool foundResource;

    public AvatarInfo(long labNum, AvatarType type, UnityEngine.Transform transform, SDCharacter character, bool foundResource = true)
    {
        this.labNum = labNum;
        this.avatar = type;
        this.transform = transform;
        this.character = character;
        this.foundResource = foundResource;
    }

    public void Clear()
    {
        this.labNum = 0;
    }

    /// <summary>
    /// Returns null when no transform is set.
    /// </summary>
    public UnityEngine.GameObject gameObject
    {
        get
        {
            if (transform == null)
            {
                return null;
            }
            return transform.gameObject;
        }
    }
}

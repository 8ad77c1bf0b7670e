/*
 * Keeps a client-side cache of a player's pass episodes: progress records keyed by episode, the
 * pass notice list, and the claimed rewards per episode. These caches are filled from server
 * requests, and are served from memory when isForce is false and the relevant cache is already
 * filled. Most request methods show the loading indicator, call the server and hide it again. On
 * success they write the result into the caches through UpdateProgress or UpdateReward before
 * invoking the caller's callback. Purchases, point buys and reward claims then raise
 * OnRefreshScene with a status derived from expiry time and points, so listening screens can
 * redraw. Helpers merge and order reward goods for display and pick an icon source for each goods
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using BlackSurvival.Resource;
using UnityEngine;

/// <summary>
/// Singleton manager; p_activeAglaiaPass and the progress dictionary are both written through
/// UpdateProgress, so an active episode's record and its dictionary entry stay the same object
/// after most updates.
/// </summary>
public class AcAglaiaPassManager : AcSingleton<AcAglaiaPassManager>
{
    /// <summary>
    /// Listeners receive the episode and the status computed by the raising method; RequestReward
    /// is the only caller here that passes isGoLastStep as false.
    /// </summary>
    public delegate void RefreshScene(int episode, AcE_AGLAIA_PASS_STATUS status, bool isForce = true, bool isGoLastStep = true);

    /// <summary>
    /// Raised after a paid episode, a point purchase or a reward claim succeeds, always after the
    /// caller's own callback has run.
    /// </summary>
    public event RefreshScene OnRefreshScene;
    
    /// <summary>
    /// Replaced wholesale by RequestAglaiaPassNotice whenever the server returns a non-null notice
    /// list.
    /// </summary>
    private List<Notice> _aglaiaPassNoticeList = new List<Notice>();
    /// <summary>
    /// Keyed by episode number; entries are overwritten, never removed, so episodes absent from a
    /// later response keep their old record.
    /// </summary>
    private Dictionary<int, AglaiaPassProgress> _aglaiaPassProgressDic = new Dictionary<int, AglaiaPassProgress>();
    /// <summary>
    /// Claimed rewards per episode, deduplicated by step and paid flag in UpdateReward.
    /// </summary>
    private Dictionary<int, List<AglaiaPassReward>> _aglaiaPassRewardDic = new Dictionary<int, List<AglaiaPassReward>>();
    
    private GameObject _rewardSmallItem;
    
    /// <summary>
    /// Display order for merged asset goods; FindIndex returns -1 for a type not listed here, so
    /// such goods sort ahead of every listed type.
    /// </summary>
    private List<AssetType> _assetSortOrder = new List<AssetType>() { AssetType.GEM, AssetType.EXPERIMENT_MEMORY, AssetType.GOLD, AssetType.BEARPOINT };
    /// <summary>
    /// Same ordering rule as the asset list, applied to supply boxes.
    /// </summary>
    private List<SupplyBoxType> _supplySortOrder = new List<SupplyBoxType>() { SupplyBoxType.OFFENSIVE_BOX, SupplyBoxType.DEFENSIVE_BOX, SupplyBoxType.ICE_BOX };
    /// <summary>
    /// Same ordering rule, applied to boosters.
    /// </summary>
    private List<BoosterType> _boosterSortOrder = new List<BoosterType>() { BoosterType.GOLD, BoosterType.BEARPOINT, BoosterType.CHARACTER_EXP };
    
    /// <summary>
    /// The single episode currently in play; set when an episode is opened, and cleared when a
    /// status update or progress record carries NONE.
    /// </summary>
    public AglaiaPassProgress p_activeAglaiaPass { get; set; }

    public void RequestAglaiaPassEpisodeList(Action<List<Notice>, List<AglaiaPassProgress>, RequestDelegateError> callback = null, bool isForce = true)
    {
        // The cache is used only when both notices and progress are non-empty; an episode-less
        // account or an empty notice response therefore refetches every time.
        if (!isForce && _aglaiaPassNoticeList.Count > 0 && _aglaiaPassProgressDic.Count > 0)
        {
            callback?.Invoke(_aglaiaPassNoticeList, _aglaiaPassProgressDic.Values.ToList(), null);
            return;
        }

        //API 에피소드 전체 리스트 요청 하기
        ArchAsync.Parallel(cb =>
        {
            // Both requests run in parallel and each branch reports success only when its error is
            // null.
            RequestAglaiaPassProgress((progressList, err) =>
            {
                cb(err == null);
            });
        }, cb =>
        {
            RequestAglaiaPassNotice((noticeList, err) =>
            {
                // RequestAglaiaPassNotice always passes a null error, so this branch succeeds
                // whenever its callback runs.
                cb(err == null);
            });
        }).OnSuccess(() =>
        {
            // Reads the caches that the two requests just filled, rather than their callback
            // arguments.
            callback?.Invoke(_aglaiaPassNoticeList, _aglaiaPassProgressDic.Values.ToList(), null);
        }).OnFail(() =>
        {
            // On any failure the caller's callback is never invoked; the UI returns to the lobby
            // instead.
            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
        }).Excute();
    }

    /// <summary>
    ///  에피소드 별 진행상황 요청
    /// </summary>
    public void RequestAglaiaPassProgress(Action<List<AglaiaPassProgress>, RequestDelegateError> callback = null, bool isForce = true)
    {        
        // Cached data is returned only when at least one episode is stored and the caller did not
        // force a refresh.
        if (_aglaiaPassProgressDic.Count > 0 && !isForce)
        {
            callback?.Invoke(_aglaiaPassProgressDic.Values.ToList(), null);
            return;
        }
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
        
        RequestDelegate.request<AglaiaPassApi.ProgressListResult>(AglaiaPassApi.getProgressList(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
            if (err != null)
            {
                AcLogger.LogError($"[AcAglaiaPassManager.RequestAglaiaPassProgress] {err.message}");
                callback?.Invoke(null, err);
                return;
            }

            // Merges into the dictionary by episode, so a null list leaves the cache unchanged and
            // a later record for the same episode replaces the earlier one.
            res.aglaiaPassProgressList?.ForEach(x =>
            {
                _aglaiaPassProgressDic[x.episode] = x;
            });
            
            // Returns every cached episode, including ones fetched earlier but missing from this
            // response.
            callback?.Invoke(_aglaiaPassProgressDic.Values.ToList(), null);
        });
    }

    public void RequestAglaiaPassNotice(Action<List<Notice>, RequestDelegateError> callback = null, bool isForce = true)
    {
        if (!isForce && _aglaiaPassNoticeList.Count > 0)
        {
            callback?.Invoke(_aglaiaPassNoticeList, null);
            return;
        }
        
        // This path shows no loading indicator and has no error branch.
        NoticeApi.RequestNotice(NoticeType.AGLAIA_PASS, (res) =>
        {
            if (res.notices != null)
            {
                // A null notice list keeps the previous cache, so the callback still gets the old
                // list.
                _aglaiaPassNoticeList = res.notices;
            }
            callback?.Invoke(_aglaiaPassNoticeList, null);
        });
    }

    public void RequestAglaiaPassEpisode(int episode, Action<AglaiaPassProgress, List<AglaiaPassReward>, RequestDelegateError> callback = null, bool isForce = true)
    {
        // A cached answer needs both the progress record and the reward list for the episode.
        if (!isForce && _aglaiaPassProgressDic.ContainsKey(episode) && _aglaiaPassRewardDic.ContainsKey(episode))
        {
            callback?.Invoke(_aglaiaPassProgressDic[episode], _aglaiaPassRewardDic[episode], null);
            return;
        }

        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
        
        RequestDelegate.request<AglaiaPassApi.getProgressResult>(AglaiaPassApi.getProgress(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, episode), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
            if (err != null)
            {
                AcLogger.LogError($"[AcAglaiaPassManager.RequestAglaiaPassEpisode] {err.message}");
                callback?.Invoke(null, null, err);
                return;
            }
            
            // Besides the dictionary, this also refreshes p_activeAglaiaPass when the episode is
            // the active one.
            UpdateProgress(res.aglaiaPassProgress);
            // A missing reward list is stored as an empty list, so the next non-forced call for
            // this episode can be served from cache.
            _aglaiaPassRewardDic[res.aglaiaPassProgress.episode] = res.aglaiaPassRewardList ?? new List<AglaiaPassReward>();
            callback?.Invoke(_aglaiaPassProgressDic[episode], _aglaiaPassRewardDic[episode], null);
        });
    }

    public void RequestOpenEpisode(int episode, Action<AglaiaPassProgress, RequestDelegateError> callback = null)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
        
        RequestDelegate.request<AglaiaPassApi.ProgressResult>(AglaiaPassApi.addProgress(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, episode), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
            if (err != null)
            {
                AcLogger.LogError($"[AcAglaiaPassManager.RequestOpenEpisode] {err.message}");
                callback?.Invoke(null, err);
                return;
            }

            // Opening an episode makes it the active pass unconditionally, replacing any
            // previously active episode.
            this.p_activeAglaiaPass = res.aglaiaPassProgress;
            _aglaiaPassProgressDic[episode] = res.aglaiaPassProgress;
            callback?.Invoke(res.aglaiaPassProgress, null);
        });
    }

    public void RequestUpdateEpisodeStatus(AglaiaPassProgress progress, AcE_AGLAIA_PASS_STATUS status, Action<AglaiaPassProgress, RequestDelegateError> callback = null)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
        
        RequestDelegate.request<AglaiaPassApi.ProgressResult>(AglaiaPassApi.updateProgressStatus(progress, status), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
            if (err != null)
            {
                AcLogger.LogError($"[AcAglaiaPassManager.RequestUpdatreEpisodeStatus] {err.message}");
                callback?.Invoke(null, err);
                return;
            }

            // Setting NONE clears the active pass; any other status makes the returned record
            // active, whichever episode was active before.
            this.p_activeAglaiaPass = (status == AcE_AGLAIA_PASS_STATUS.NONE) ? null : res.aglaiaPassProgress;
            _aglaiaPassProgressDic[progress.episode] = res.aglaiaPassProgress;
            callback?.Invoke(_aglaiaPassProgressDic[progress.episode], null);
        });
    }

    public void PurchaseBsPass(AglaiaPassProgress progress, Boolean isPremium, string messageKey, System.Action callback = null)
    {
        // Looks up the premium or regular ticket product for this episode; when none exists the
        // method does nothing and the callback is never called.
        var purchaseCost = isPremium ? GameDB.product.GetPremiumAglaiaPassTicket(progress.episode) : GameDB.product.GetAglaiaPassTicket(progress.episode);
        if (purchaseCost != null)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic(messageKey), LocalizationDB.Dynamic("AGLAIAPASS_SP_06_TITLE"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, purchaseType =>
            {
                if(purchaseType == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                {
                    // Balance is checked locally against the ticket price before calling the
                    // server; for example a price of 300 with 299 held goes to the shop prompt,
                    // and 300 proceeds.
                    if (AcSingleton<AcPlayerInfo>.Instance.p_user.getAssetValue(AssetType.EXPERIMENT_MEMORY) >= purchaseCost.price)
                    {
                        // The caller's callback runs after the server replies, whether or not the
                        // purchase returned an error.
                        RequestPaidEpisode(progress, isPremium, (pro, err) =>
                        {
                            callback?.Invoke();
                        });
                    }
                    else
                    {
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                            LocalizationDB.Dynamic("SB_AP_21"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (type) =>
                        {
                            if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                            {
                                // Closes the pass purchase popup if it is open, then switches to
                                // the shop scene.
                                var aglaiaPassPopup = AcSingleton<AcUIPopupManager>.Instance.p_aglaiaPassBSPass;
                                if (aglaiaPassPopup != null && aglaiaPassPopup.isActiveAndEnabled)
                                {
                                    aglaiaPassPopup.Close();
                                }
                                AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_Item);
                            }
                        });
                    }
                }
            });
        }
    }

    /// <summary>
    /// Reached only through PurchaseBsPass after the local balance check.
    /// </summary>
    private void RequestPaidEpisode(AglaiaPassProgress progress, bool isPremium, Action<AglaiaPassProgress, RequestDelegateError> callback = null)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
        RequestDelegate.request<AglaiaPassApi.ProgressResult>(AglaiaPassApi.paidProgress(progress, isPremium), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
            if (err != null)
            {
                AcLogger.LogError($"[AcAglaiaPassManager.RequestOpenEpisode] {err.message}");
                callback?.Invoke(null, err);
                return;
            }
            UpdateProgress(res.aglaiaPassProgress);
            // The caller's callback runs before the refresh event and the navigation bar update.
            callback?.Invoke(_aglaiaPassProgressDic[res.aglaiaPassProgress.episode], null);
            
            // An expired episode reports the EXPIRE_LEVEL status for its pass kind; otherwise the
            // STEP_LEVEL status is used.
            var status = AcE_AGLAIA_PASS_STATUS.NONE;
            if (IsExpiredProgress(res.aglaiaPassProgress))
            {
                status = isPremium ? AcE_AGLAIA_PASS_STATUS.PAID_PREMIUM_EXPIRE_LEVEL : AcE_AGLAIA_PASS_STATUS.PAID_PASS_EXPIRE_LEVEL;
            }
            else
            {
                status = isPremium ? AcE_AGLAIA_PASS_STATUS.PAID_PREMIUM_STEP_LEVEL : AcE_AGLAIA_PASS_STATUS.PAID_PASS_STEP_LEVEL;    
            }
            
            OnRefreshScene?.Invoke(res.aglaiaPassProgress.episode, status);
            
            // The goods bar is refreshed only when the lobby scene is loaded, so the currency
            // shown there reflects the spent amount.
            if(AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
            {
                AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
            }
        });
    }

    /// <summary>
    /// Buys points for an episode and then recomputes the status that listeners should show.
    /// </summary>
    public void RequestPaidPoint(AglaiaPassProgress progress, int point, bool isPackage, Action<AglaiaPassProgress, RequestDelegateError> callback = null)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
        RequestDelegate.request<AglaiaPassApi.ProgressResult>(AglaiaPassApi.paidPoint(progress, point, isPackage), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
            if (err != null)
            {
                AcLogger.LogError($"[AcAglaiaPassManager.RequestPaidPointStep] {err.message}");
                callback?.Invoke(null, err);
                return;
            }
            UpdateProgress(res.aglaiaPassProgress);
            // Passes the response record directly; after UpdateProgress it is the same object held
            // in the dictionary.
            callback?.Invoke(res.aglaiaPassProgress, null);
            
            // Clear is checked first, so an episode whose points reach the clear threshold reports
            // CLEAR even after its expiry time.
            var status = AcE_AGLAIA_PASS_STATUS.PAID_STEP_LEVEL;
            if (GameDB.aglaiaPass.IsClearEpisode(res.aglaiaPassProgress.episode, res.aglaiaPassProgress.point))
            {
                status = AcE_AGLAIA_PASS_STATUS.CLEAR;
            }
            else if (res.aglaiaPassProgress.expireDtm < DateTime.Now)
            {
                status = AcE_AGLAIA_PASS_STATUS.DISABLE_PAID_STEP_LEVEL;
            }

            OnRefreshScene?.Invoke(res.aglaiaPassProgress.episode, status);
            
            if(AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
            {
                AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
            }
        });
    }

    /// <summary>
    /// Claims one step's reward, free or paid, for an episode.
    /// </summary>
    public void RequestReward(int episode, int step, bool isPaid, Action<AglaiaPassReward, RequestDelegateError> callback = null)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
        RequestDelegate.request<AglaiaPassApi.RewardResult>(AglaiaPassApi.addReward(episode, step, isPaid), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
            if (err != null)
            {
                AcLogger.LogError($"[AcAglaiaPassManager.RequestReward] {err.message}");
                callback?.Invoke(null, err);
                return;
            }

            // Marks the inventory for a forced refresh, since the claimed reward changes the
            // player's items.
            AcSingleton<AcPlayerInfo>.Instance.p_invenManager.p_isInstantForceRefresh = true;
            // Adds the reward to the cache unless the same step and paid flag are already
            // recorded.
            UpdateReward(res.aglaiaPassReward);
            callback?.Invoke(res.aglaiaPassReward, null);
            
            // Status comes from cached progress; isGoLastStep is false here, unlike the other
            // refresh calls.
            OnRefreshScene?.Invoke(episode, GetProgressStatus(episode), true, false);
        });
    }
    
    /// <summary>
    /// Claims every reward currently available for the episode in one request.
    /// </summary>
    public void RequestRewardAvailable(int episode, AglaiaPassProgress progress, Action<List<AglaiaPassReward>, RequestDelegateError> callback = null)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
        RequestDelegate.request<AglaiaPassApi.getProgressResult>(AglaiaPassApi.addRewardAvailable(episode, progress), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
            if (err != null)
            {
                AcLogger.LogError($"[AcAglaiaPassManager.RequestRewardAvailable] {err.message}");
                callback?.Invoke(null, err);
                return;
            }

            AcSingleton<AcPlayerInfo>.Instance.p_invenManager.p_isInstantForceRefresh = true;
            // Each returned reward goes through UpdateReward, so rewards already cached are not
            // added twice.
            res.aglaiaPassRewardList.ForEach(UpdateReward);
            callback?.Invoke(res.aglaiaPassRewardList, null);
            // Uses the default true flags of the delegate, unlike the single-claim path.
            OnRefreshScene?.Invoke(episode, GetProgressStatus(episode));
        });
    }
    
    /// <summary>
    /// Central write path for progress: always stores the record, and touches the active pass only
    /// when the record's episode is the active one.
    /// </summary>
    private void UpdateProgress(AglaiaPassProgress progress)
    {
        if (IsActiveAglaiaPass(progress.episode))
        {
            this.p_activeAglaiaPass = progress;
            // A NONE status means the active episode has ended, so the active pass is cleared
            // while the dictionary still keeps the record.
            if (progress.status == (int)AcE_AGLAIA_PASS_STATUS.NONE)
            {
                this.p_activeAglaiaPass = null;
            }
        }
        _aglaiaPassProgressDic[progress.episode] = progress;
    }

    /// <summary>
    /// A reward is identified by episode, step and paid flag; for example step 3 free and step 3
    /// paid are both kept, while a second step 3 paid is ignored.
    /// </summary>
    private void UpdateReward(AglaiaPassReward passReward)
    {
        // 기존에 획득한 보상이 있는 경우
        if (_aglaiaPassRewardDic.ContainsKey(passReward.episode))
        {
            if (_aglaiaPassRewardDic[passReward.episode].Find(x => x.step == passReward.step && x.paid == passReward.paid) == null)
            {
                _aglaiaPassRewardDic[passReward.episode].Add(passReward);    
            }
        }
        // 보상을 처음 획득한 경우
        else
        {
            _aglaiaPassRewardDic.Add(passReward.episode, new List<AglaiaPassReward>());
            _aglaiaPassRewardDic[passReward.episode].Add(passReward);
        }
    }

    /// <summary>
    /// Expiry is checked before clear, so an expired cleared episode reports EXPIRED; an episode
    /// with no cached progress reports ACTIVE.
    /// </summary>
    private AcE_AGLAIA_PASS_STATUS GetProgressStatus(int episode)
    {
        if (_aglaiaPassProgressDic.ContainsKey(episode))
        {
            var progrss = _aglaiaPassProgressDic[episode];
            if (progrss.expireDtm < DateTime.Now)
            {
                return AcE_AGLAIA_PASS_STATUS.EXPIRED;
            }
            if (GameDB.aglaiaPass.IsClearEpisode(progrss.episode, progrss.point))
            {
                return AcE_AGLAIA_PASS_STATUS.CLEAR;
            }
        }
        return AcE_AGLAIA_PASS_STATUS.ACTIVE;
    }

    /// <summary>
    /// False when there is no active pass.
    /// </summary>
    public bool IsActiveAglaiaPass(int episode)
    {
        return this.p_activeAglaiaPass != null && this.p_activeAglaiaPass.episode == episode;
    }

    /// <summary>
    /// Adds points locally to the active pass, capped at 6000; for example 5900 plus 250 gives
    /// 6000.
    /// </summary>
    public void AddActiveAglaiaPassPoint(int addPoint)
    {
        if (this.p_activeAglaiaPass != null)
        {
            this.p_activeAglaiaPass.point = Math.Min(6000, this.p_activeAglaiaPass.point + addPoint);    
            // Writes the same active object back into the dictionary so both views stay
            // consistent.
            UpdateProgress(p_activeAglaiaPass);
        }
    }

    /// <summary>
    /// Returns a sprite name and atlas for sprite-based goods, or a texture for texture-based
    /// goods; exactly one kind is filled, depending on the goods type.
    /// </summary>
    public (string, UIAtlas, Texture) GetAglaiaPassRewardIcon(Goods goods)
    {
        var iconInfo = (string.Empty, (UIAtlas) null, (Texture) null);
        
        switch (goods.goodsType)
        {
            case GoodsType.AVATAR:                
            case GoodsType.BACKGROUND:                
            case GoodsType.FURNITURE:                
            case GoodsType.LIVE2D_SKIN_TICKET:
            {
                var resource = goods.ResourceMeta<AcThumbnailGoodsResource>();
                // When no thumbnail texture is found, the "rainbow" texture is loaded instead, so
                // the icon is never left blank.
                iconInfo.Item3 = resource.GetThumTexture() ?? AcSingleton<AcResourceManager>.Instance.LoadTexture("rainbow");
            }
                break;
            case GoodsType.ANNOUNCE:
            {
                var resource = goods.ResourceMeta<AcAnnounceGoodsResource>();
                iconInfo.Item3 = resource.GetThumTexture() ?? AcSingleton<AcResourceManager>.Instance.LoadTexture("rainbow");
            }
                break;
            case GoodsType.BGM:
            case GoodsType.CHARACTER_VOICE:
            case GoodsType.EMOTICON:
            case GoodsType.LANTERN:
            {
                var resource = goods.ResourceMeta<AcThumbnailGoodsResource>();
                // These types use the resource's general texture rather than its thumbnail.
                iconInfo.Item3 = resource.GetTexture() ?? AcSingleton<AcResourceManager>.Instance.LoadTexture("rainbow");
            }
                break;
            case GoodsType.CHARACTER:
            case GoodsType.CHARACTER_SKIN:
            case GoodsType.LIVE2D_SKIN:
            {
                var resource = goods.ResourceMeta<CharacterSkinGoodsResource>();
                // Character goods use the skin's profile texture.
                iconInfo.Item3 = resource.GetProfileTexture() ?? AcSingleton<AcResourceManager>.Instance.LoadTexture("rainbow");
            }
                break;
            default:
            {
                // Any type not listed above is drawn from a sprite in an atlas, and Item3 stays
                // null.
                iconInfo.Item1 = goods.GetSpriteName();
                iconInfo.Item2 = goods.GetSpriteAtlas() as UIAtlas;
            }
                break;
        }
        
        return iconInfo;
    }

    /// <summary>
    /// Builds the reward display list: stackable goods are merged by subType, and every goods type
    /// not handled in the switch below is dropped.
    /// </summary>
    public List<Goods> GetAglaiaPassRewardList(List<AglaiaPassData> passDataList)
    {
        var ticketMergeDic = new Dictionary<string, Goods>();
        var assetMergeDic = new Dictionary<string, Goods>();
        var potentialMergeDic = new Dictionary<string, Goods>();
        var supplyMergeDic = new Dictionary<string, Goods>();
        var boosterMergeDic = new Dictionary<string, Goods>();
        var live2DSkinList = new List<Goods>();
        var skinList = new List<Goods>();
        var bgmList = new List<Goods>();

        passDataList.ForEach(data =>
        {
            switch (data.goods.goodsType)
            {
                case GoodsType.LIVE2D_SKIN_TICKET:
                    live2DSkinList.Add(data.goods);
                    break;
                case GoodsType.CHARACTER_SKIN:
                    skinList.Add(data.goods);
                    break;
                case GoodsType.BGM:
                    bgmList.Add(data.goods);
                    break;
                case GoodsType.TICKET:
                    // For example, two tickets of the same subType with amounts 2 and 3 become one
                    // entry with amount 5.
                    MergeGoods(ticketMergeDic, data.goods);
                    break;
                case GoodsType.ASSET:
                    MergeGoods(assetMergeDic, data.goods);
                    break;
                case GoodsType.POTENTIAL_SKILL:
                    MergeGoods(potentialMergeDic, data.goods);
                    break;
                case GoodsType.SUPPLY_BOX:
                    MergeGoods(supplyMergeDic, data.goods);
                    break;
                case GoodsType.BOOSTER:
                    MergeGoods(boosterMergeDic, data.goods);
                    break;
            }
        });
        
        var goodsList = new List<Goods>();
        // Final order: live2D skin tickets, skins, BGM, assets, tickets, potential skills, supply
        // boxes, boosters.
        goodsList.AddRange(live2DSkinList);
        // Skins are ordered by their integer subtype; live2D tickets and BGM keep their input
        // order.
        skinList.Sort((x, y) => { return x.GetIntSubType().CompareTo(y.GetIntSubType()); });
        goodsList.AddRange(skinList);
        goodsList.AddRange(bgmList);
        
        var assetList = assetMergeDic.ToList().ConvertAll(x => x.Value);
        var sortedAsset = SortList(assetList, GoodsType.ASSET);
        goodsList.AddRange(sortedAsset);
        
        // Tickets are not sorted and keep the dictionary's enumeration order.
        goodsList.AddRange(ticketMergeDic.ToList().ConvertAll(x => x.Value));
        var potentialList = potentialMergeDic.ToList().ConvertAll(x => x.Value);
        var sortedPotential = SortList(potentialList, GoodsType.POTENTIAL_SKILL);
        goodsList.AddRange(sortedPotential);
        var supplyList = supplyMergeDic.ToList().ConvertAll(x => x.Value);
        var sortedSupply = SortList(supplyList, GoodsType.SUPPLY_BOX);
        goodsList.AddRange(sortedSupply);
        var boosterList = boosterMergeDic.ToList().ConvertAll(x => x.Value);
        var sortedBooster = SortList(boosterList, GoodsType.BOOSTER);
        goodsList.AddRange(sortedBooster);

        return goodsList;
    }
    
    /// <summary>
    /// Keyed by subType; the first goods of a subType is stored as a new Goods built from it, and
    /// later amounts are added to that stored entry.
    /// </summary>
    public void MergeGoods(Dictionary<string, Goods> mergeList, Goods goods)
    {
        if (mergeList.ContainsKey(goods.subType))
        {
            mergeList[goods.subType].amount += goods.amount;
        }
        else
        {
            mergeList.Add(goods.subType, new Goods(goods));
        }
    }

    /// <summary>
    /// Sorts the given list in place and returns the same list instance.
    /// </summary>
    public List<Goods> SortList(List<Goods> goodsList, GoodsType sortType)
    {
        switch (sortType)
        {
            case GoodsType.ASSET:
                goodsList.Sort((x, y) =>
                {
                    var xType = AcEnum.Convert<AssetType>(x.subType);
                    var yType = AcEnum.Convert<AssetType>(y.subType);

                    var xIndex = _assetSortOrder.FindIndex(t => t == xType);
                    var yIndex = _assetSortOrder.FindIndex(t => t == yType);
                    
                    return xIndex.CompareTo(yIndex);
                });
                break;
            case GoodsType.POTENTIAL_SKILL:
                goodsList.Sort((x, y) =>
                {
                    // Potential skills are ordered by the character specialty of their product
                    // data.
                    var xData = GameDB.product.FindPotentialSkillData(x.subType);
                    var yData = GameDB.product.FindPotentialSkillData(y.subType);
                    return xData.characterSpecialty.CompareTo(yData.characterSpecialty);
                });
                break;
            case GoodsType.SUPPLY_BOX:
                goodsList.Sort((x, y) =>
                {
                    var xType = AcEnum.Convert<SupplyBoxType>(x.subType);
                    var yType = AcEnum.Convert<SupplyBoxType>(y.subType);
                    var xIndex = _supplySortOrder.FindIndex(t => t == xType);
                    var yIndex = _supplySortOrder.FindIndex(t => t == yType);

                    return xIndex.CompareTo(yIndex);
                });
                break;
            case GoodsType.BOOSTER:
                goodsList.Sort((x, y) =>
                {
                    var xType = AcEnum.Convert<BoosterType>(x.subType);
                    var yType = AcEnum.Convert<BoosterType>(y.subType);
                    
                    var xIndex = _boosterSortOrder.FindIndex(t => t == xType);
                    var yIndex = _boosterSortOrder.FindIndex(t => t == yType);
                    
                    return xIndex.CompareTo(yIndex);
                });
                break;
            default:
                // Types without a specific order fall back to AglaiaPassCompareTo on the goods
                // type.
                goodsList.Sort((x, y) =>
                {
                    return x.goodsType.AglaiaPassCompareTo(y.goodsType);
                });
                break;
        }

        return goodsList;
    }

    /// <summary>
    /// A null progress counts as not expired.
    /// </summary>
    public bool IsExpiredProgress(AglaiaPassProgress progress)
    {
        return progress != null && progress.expireDtm < DateTime.Now;
    }
}

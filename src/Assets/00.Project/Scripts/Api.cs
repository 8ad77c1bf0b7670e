/*
 * Builds HTTP request objects for the game server's lobby, notice, shop, mail, perk, mini-league,
 * membership, inventory, lab and nav-preset endpoints, and declares the classes their JSON
 * responses are read into. Each static class pairs factory methods, which only compose a URL
 * through ApiConstants.Url and choose a verb through HttpRequestFactory, with Request* wrappers. A
 * wrapper shows the shared loading overlay, sends through RequestDelegate.request, hides the
 * overlay in the callback, logs any error, and otherwise passes the typed result to the caller.
 * Some wrappers first write the response into the AcPlayerInfo or AcTournamentManager singletons,
 * so that shared state is already updated when the caller's callback runs. No wrapper calls its
 * success callback on error; only RequestNotice takes a separate error callback.
 */
#region

using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using Neptune.Http;
using Newtonsoft.Json;

#endregion

#region

using System.Collections;

#endregion

/// <summary>
/// Lobby endpoints, plus the one wrapper that checks for a running battle.
/// </summary>
public static class LobbyApi
{
	public static HttpRequest lobby()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/lobby"));
	}

	public static HttpRequest latencyLog(LatencyHttpModel log)
	{
		return HttpRequestFactory.Post(ApiConstants.Url("/user/latency"), log);
	}

	public static HttpRequest checkRunningBattle()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/checkRunningBattle"));
	}

	public static HttpRequest lobbyTutorialClear(int clearStep)
	{
		// The step is interpolated straight into the path, so clearStep 3 gives
		// "/scenario/lobbyTutorial/clear/3".
		return HttpRequestFactory.Get(ApiConstants.Url($"/scenario/lobbyTutorial/clear/{clearStep}"));
	}

	/// <summary>
	/// The response body is ignored. The callback takes no arguments and runs only when the request
	/// succeeds.
	/// </summary>
	public static void RequestCheckRunningBattle(Action resCallBack)
	{
		// The overlay goes up before sending and comes down first thing in the callback, on both
		// branches, so an error cannot leave it on screen.
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
		RequestDelegate.request(checkRunningBattle(), delegate(RequestDelegateError err, object res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
			if (err != null)
			{
				AcLogger.LogError(err.message);
			}
			else if (resCallBack != null)
			{
				resCallBack();
			}
		});
	}

	/// <summary>
	/// Shape of the lobby response. Every field is public, so Json.NET maps the response keys onto
	/// them by name.
	/// </summary>
	public class LobbyInitResult
	{
		public int activatedPotentialSkillId;

		public AglaiaPassProgress activeAglaiaPass;

		public int expiredPotentialSkillId;

		public Character activeCharacter;

		public List<AttendanceEventRecord> attendanceEventRecords;

		public List<BonusRewardEvent> bonusRewardEvents;

		public int carnivorousTenPlay;

		public bool dailyEventQuestClear;

		public bool dailyQuestClear;

		public bool dormantAccount;

		public int dormantAccountDays;

		public bool existBanCharacter;

		public bool existBanMode;

		public List<InvenGoods> invenGoodsList;

		public bool isExistExpiredReward;

		public bool isAdmin;

		public bool isDefaultPerk;

		public List<QuestProgress> questProgressList;

		public bool weeklyQuestClear;

		public bool tutorialQuestClear;

		public bool aPassQuestClear;

		public List<NavPresetGroup> navPresetGroups;

		public bool newPostArrived;

		public List<PurchaseHistory> todaysPurchaseHistory;

		public List<Promotion> userPromotions;

		public VotePhase votePhase;

		public bool newDiaryCheck;

		public List<CharacterSkin> ownSkins;

		public int rankPoint;

		public List<QuestProgress> progressList;

		public int herivCount;

		public List<LabGoods> labList;

		public UpgradeLeagueInfo upgradeLeagueInfo;
	}

	public class LobbyTutorialClearResult
	{
		/// <summary>
		/// The attribute opts this readonly field into deserialization, because Json.NET does not
		/// populate readonly fields on its own.
		/// </summary>
		[JsonProperty]
		public readonly TaskReward taskReward;
	}
}

public static class NoticeApi
{
	public static HttpRequest notice(NoticeType noticeType, SupportLanguage supportLanguage)
	{
		// The placeholders are filled from the arguments. ToString("F") renders the language as
		// its enum name, not its numeric value.
		return HttpRequestFactory.Get(ApiConstants.Url("/notices/{0}/locale/{1}", noticeType, supportLanguage.ToString("F")));
	}

	public static void RequestNotice(NoticeType noticeType, Action<NoticeResult> resCallback, Callback errCallback = null)
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
		// The language is read from LocalizationDB.language each time this is called, so a
		// language switch takes effect on the next request. Unlike the other wrappers, a failure
		// here also runs errCallback when one is supplied.
		RequestDelegate.request(notice(noticeType, LocalizationDB.language), false, delegate(RequestDelegateError err, NoticeResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
			if (err != null)
			{
				AcLogger.LogError(err.message);
				if (errCallback != null)
				{
					errCallback();
				}
			}
			else if (resCallback != null)
			{
				resCallback(res);
			}
		});
	}

	public class NoticeResult
	{
		public List<Notice> notices;
	}
}

public static class ProductApi
{
	/// <summary>
	/// The query string is appended to the URL after Url has built it. Productid "p1" gives
	/// "/products/purchase/normal/p1", and "/products/purchase/normal/p1?ignoreFreeCheck=true" when
	/// ignoreFreeCheck is set.
	/// </summary>
	public static HttpRequest purchase(string productId, string nickname = null, bool ignoreFreeCheck = false)
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/products/purchase/normal/{0}", productId) + (ignoreFreeCheck ? "?ignoreFreeCheck=true" : string.Empty));
	}

	public static HttpRequest purchasePromotion(string productId, int promotionType, int promotionId)
	{
		// The promotion type goes in as an int and the id as an already-converted string. Both end
		// up as path segments in the same order as the parameters.
		return HttpRequestFactory.Post(ApiConstants.Url("/products/purchase/promotion/{0}/{1}/{2}", productId, promotionType, promotionId.ToString()));
	}

	public static HttpRequest newProducts()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/products/new"));
	}

	public static HttpRequest productsHistory()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/products/purchase/history"));
	}

	/// <summary>
	/// The body is a single-entry hashtable holding productId, posted to the token endpoint.
	/// </summary>
	public static HttpRequest MakePayload(string productId)
	{
		Hashtable body = new KeyValueList("productId", productId).ToHashtable();
		return HttpRequestFactory.Post(ApiConstants.Url("/iap/token"), body);
	}

	public static HttpRequest InAppPurchase(InAppReceipt receipt, string productId, string token)
	{
		// KeyValueList takes alternating key and value arguments. The store, transaction id and
		// receipt data come from the receipt, and the token comes from the caller.
		Hashtable body = new KeyValueList("store", receipt.store, "transactionId", receipt.transactionId, "productId", productId, "receiptData", receipt.receiptData, "iapToken", token).ToHashtable();
		return HttpRequestFactory.Post(ApiConstants.Url("/iap/receipt"), body);
	}

	/// <summary>
	/// Posts to the same receipt endpoint as the other store paths. The same orderId fills both the
	/// "orderId" and "iapToken" keys.
	/// </summary>
	public static HttpRequest InAppReceiptSteam(string orderId)
	{
		Hashtable body = new KeyValueList("orderId", orderId, "iapToken", orderId).ToHashtable();
		return HttpRequestFactory.Post(ApiConstants.Url("/iap/receipt"), body);
	}

	/// <summary>
	/// The keys here differ from the other receipt paths: viewer and one-time token keys use
	/// snake_case, and orderId is sent as "iapToken".
	/// </summary>
	public static HttpRequest InAppReceiptDmm(string productId, string orderId, string viewerId, string onetimeToken)
	{
		Hashtable body = new KeyValueList("viewer_id", viewerId, "onetime_token", onetimeToken, "productId", productId, "iapToken", orderId).ToHashtable();
		return HttpRequestFactory.Post(ApiConstants.Url("/iap/receipt"), body);
	}

	public static HttpRequest PromotionInfo()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/products/promotions"));
	}

	public static HttpRequest ProductAll()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/products/all"));
	}

	public static HttpRequest Coupon(string code)
	{
		// The code is inserted raw into the path, with no placeholder formatting.
		return HttpRequestFactory.Get(ApiConstants.Url($"/products/coupon/{code}"));
	}

	public class PromotionResult
	{
		public List<Promotion> promotions;

		public List<Promotion> userPromotions;
	}

	public class PurchaseResult
	{
		public AttendanceEventRecord attendanceEventRecord;

		public UserAsset userAsset;

		public ProvideResult provideResult;
	}

	/// <summary>
	/// Adds a title code on top of everything a normal purchase result carries.
	/// </summary>
	public class TournamentPurchaseResult : PurchaseResult
	{
		public int titleCode;
	}

	public class PayloadResult
	{
		public string iapToken;

		/// <summary>
		/// Remaining wait, in seconds, before a purchase is allowed. It is read by both methods
		/// below.
		/// </summary>
		public long iapTimeLeft;

		/// <summary>
		/// Returns true while any wait remains. Zero or a negative value means purchase is allowed.
		/// </summary>
		public bool IsNotAllowTime()
		{
			return iapTimeLeft > 0L;
		}

		/// <summary>
		/// Splits the seconds into days, hours, minutes and seconds, and adds a localized fragment,
		/// followed by a space, for each component above zero. 90061 seconds yields all four parts,
		/// each 1. 3600 yields only the hours part. Zero or negative input leaves the builder empty
		/// before the outer format is applied.
		/// </summary>
		public string GetReaminTime()
		{
			var builder = new System.Text.StringBuilder();
			// The long is widened to double by FromSeconds. The Days component is not capped, so
			// long waits show as large day counts.
			TimeSpan timespan = TimeSpan.FromSeconds(iapTimeLeft);

			if (timespan.Days > 0)
			{
				builder.Append(LocalizationDB.StringFormat("몇일남음", timespan.Days));
				builder.Append(" ");
			}

			if (timespan.Hours > 0)
			{
				builder.Append(LocalizationDB.StringFormat("몇시간남음", timespan.Hours));
				builder.Append(" ");
			}

			if (timespan.Minutes > 0)
			{
				builder.Append(LocalizationDB.StringFormat("몇분남음", timespan.Minutes));
				builder.Append(" ");
			}

			if (timespan.Seconds > 0)
			{
				builder.Append(LocalizationDB.StringFormat("몇초남음", timespan.Seconds));
				builder.Append(" ");
			}

			// The joined fragments, including the trailing space, fill the outer format's single
			// placeholder.
			return LocalizationDB.StringFormat("{0} 남음", builder.ToString());
        }
    }

    public class TxnInitResult
	{
		public string result;

		public int errorCode;

        public string errorMessage;
	}

	public class NewProductResult
	{
		public List<NewProduct> newProduct;
	}

	public class PurchaseHistoryResult
	{
		public List<PurchaseHistory> purchaseHistories;
	}

	public class ProductAllResult
	{
		public List<NewProduct> newProduct;

		public List<Promotion> promotions;

		public List<Promotion> userPromotions;

		public List<PurchaseHistory> purchaseHistories;

		public List<Character> ownCharacters;

		public List<CharacterSkin> ownSkins;

		public List<string> productIds;

		/// <summary>
		/// Read through MicrosecondEpochConverter rather than Json.NET's default DateTime parsing.
		/// </summary>
		[JsonConverter(typeof(MicrosecondEpochConverter))]
		public DateTime tournamentStartDtm;
	}
}

public static class MailApi
{
	public static HttpRequest mails()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/mails"));
	}

	/// <summary>
	/// The verb carries the meaning for mails: DELETE removes, and the two PUTs below mark the mail
	/// read or its attachment received.
	/// </summary>
	public static HttpRequest delete(long mailNum)
	{
		return HttpRequestFactory.Delete(ApiConstants.Url("/mails/{0}", mailNum));
	}

	public static HttpRequest read(long mailNum)
	{
		return HttpRequestFactory.Put(ApiConstants.Url("/mails/{0}/read", mailNum));
	}

	public static HttpRequest recvAttachment(long mailNum)
	{
		// mailNum 42 gives "/mails/42/received".
		return HttpRequestFactory.Put(ApiConstants.Url("/mails/{0}/received", mailNum));
	}

	public class MailsResult
	{
		public List<Mail> mails;
	}

	public class RecvAttachmentResult
	{
		public ProvideResult provideResult;
	}
}

/// <summary>
/// Perk preset endpoints. Each wrapper replaces the player's whole preset list with the list the
/// server returns.
/// </summary>
public static class PerkApi
{
	public static HttpRequest GetAllList(long userNum)
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/perk/all/{0}", userNum));
	}

	public static HttpRequest Update(long userNum, PerkPreset perk)
	{
		// The preset is posted as the JSON body, so its short property names below are what the
		// server receives.
		return HttpRequestFactory.Post(ApiConstants.Url("/perk/set/{0}", userNum), perk);
	}

	public static HttpRequest AddNew(long userNum)
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/perk/new/{0}", userNum));
	}

	/// <summary>
	/// The server's perkList is written to AcPlayerInfo before the callback, so the callback sees
	/// the new preset already in the shared list.
	/// </summary>
	public static void RequestAddNewPerk(Action<PerkResult> resCallback)
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
		RequestDelegate.request(AddNew(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum), delegate(RequestDelegateError err, PerkResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
			if (err != null)
			{
				AcLogger.LogError(err.message);
			}
			else
			{
				AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList = res.perkList;
				if (resCallback != null)
				{
					resCallback(res);
				}
			}
		});
	}

	public static void RequestGetPerkAllList(Action<PerkResult> resCallback)
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
		// This wrapper uses the overload with an extra false argument. It reports errors through
		// AcLogger.Log, not LogError, with a "[ReconnectInternal]" prefix.
		RequestDelegate.request(GetAllList(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum), false, delegate(RequestDelegateError err, PerkResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
			if (err != null)
			{
				AcLogger.Log("[ReconnectInternal] Error: {0}", err.message);
			}
			else
			{
				AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList = res.perkList;
				// Besides the presets, this response also updates the tournament manager's start
				// time.
				AcSingleton<AcTournamentManager>.Instance.p_startDtm = res.tournamentStartDtm;
				if (resCallback != null)
				{
					resCallback(res);
				}
			}
		});
	}

	public static void RequestPerkUpdate(PerkPreset perk, Action<PerkResult> resCallback)
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
		RequestDelegate.request(Update(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, perk), delegate(RequestDelegateError err, PerkResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
			if (err != null)
			{
				AcLogger.LogError(err.message);
			}
			else
			{
				AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList = res.perkList;
				if (resCallback != null)
				{
					resCallback(res);
				}
			}
		});
	}

	/// <summary>
	/// Preset as exchanged with the server. The readonly fields are set by the full constructor or,
	/// through JsonProperty, by deserialization. Only activated can change afterwards.
	/// </summary>
	public class PerkPreset
	{
		/// <summary>
		/// Parameterless constructor available for deserialization or callers that build an empty
		/// preset.
		/// </summary>
		public PerkPreset()
		{
		}

		public PerkPreset(long num, long userNum, string name, int category, int baseFirst, int baseSecond)
		{
			this.num = num;
			this.userNum = userNum;
			this.name = name;
			this.category = category;
			this.baseFirst = baseFirst;
			this.baseSecond = baseSecond;
		}

		[JsonProperty("pnm")]
		public readonly long num;

		[JsonProperty("unm")]
		public readonly long userNum;

		[JsonProperty("pnn")]
		public readonly string name;

		[JsonProperty("cat")]
		public readonly int category;

		[JsonProperty("fst")]
		public readonly int baseFirst;

		[JsonProperty("snd")]
		public readonly int baseSecond;

		[JsonProperty("act")]
		public bool activated;

		public string GetName()
		{
			// Only the exact, case-sensitive name "DEFAULT" is swapped for a localized label. Any
			// other name is shown as stored.
			if (name.Equals("DEFAULT"))
			{
				return LocalizationDB.Dynamic("SB_PERK_22");
			}

			return name;
        }

		/// <summary>
		/// The three GetPerkData methods look up category, baseFirst and baseSecond respectively as
		/// ids in GameDB.perk.
		/// </summary>
		public PerkData GetPerkData()
		{
			return GameDB.perk.GetPerkData(category);
		}

		public PerkData GetPerkData_NormalFirst()
		{
			return GameDB.perk.GetPerkData(baseFirst);
		}

		public PerkData GetPerkData_NormalSecond()
		{
			return GameDB.perk.GetPerkData(baseSecond);
		}
	}

	public class PerkResult
	{
		public List<PerkPreset> perkList;

		[JsonConverter(typeof(MicrosecondEpochConverter))]
		public DateTime tournamentStartDtm;
	}
}

public static class MiniLeagueApi
{
	public static HttpRequest GetCurrentLeague()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/miniLeague/current"));
	}

	public static HttpRequest Join()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/miniLeague/join"));
    }

    public static HttpRequest TakeReward()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/miniLeague/reward"));
    }

    /// <summary>
    /// The mini-league wrappers touch no shared state and only forward the result to the callback.
    /// </summary>
    public static void RequestCurrentLeague(Action<GetCurrentLeagueResult> resCallback)
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
		RequestDelegate.request(GetCurrentLeague(), delegate(RequestDelegateError err, GetCurrentLeagueResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
			if (err != null)
			{
				AcLogger.LogError(err.message);
			}
			else if (resCallback != null)
			{
				resCallback(res);
			}
		});
	}

    public static void RequestJoinGroup(Action<JoinResult> resCallback)
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
		RequestDelegate.request(Join(), delegate(RequestDelegateError err, JoinResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
			if (err != null)
			{
				AcLogger.LogError(err.message);
			}
			else if (resCallback != null)
			{
				resCallback(res);
			}
		});
	}

    public static void RequestTakeReward(Action<TakeRewardResult> resCallback)
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
		RequestDelegate.request(TakeReward(), delegate(RequestDelegateError err, TakeRewardResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
			if (err != null)
			{
				AcLogger.LogError(err.message);
			}
			else if (resCallback != null)
			{
				resCallback(res);
			}
		});
	}

	public class GetCurrentLeagueResult
	{
		public MiniLeague miniLeague;
	}

    public class JoinResult
    {
        public MiniLeague miniLeague;
    }

    public class TakeRewardResult
    {
        public MiniLeague miniLeague;
        /// <summary>
        /// Filled alongside the updated league when a reward is taken.
        /// </summary>
        public Goods reward;
    }
}

public class MembershipApi
{
	public static HttpRequest GetAvailableGem()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/membership"));
	}

	public class ResultAvailableGem
	{
		/// <summary>
		/// The server key "ersAvailableGem" is mapped onto this field.
		/// </summary>
		[JsonProperty("ersAvailableGem")]
		public int availableGem;
	}
}

public static class InvenApi
{
	public static HttpRequest Inven()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/inven"));
	}

	public static HttpRequest Inven(GoodsType goodsType)
	{
		// The enum is interpolated by name into the path segment.
		return HttpRequestFactory.Get(ApiConstants.Url($"/inven/{goodsType}"));
	}

	public static HttpRequest SaveInven(List<InvenGoods> invenGoodsList)
	{
		string url = ApiConstants.Url("/inven/updateActive");
		// RemoveAll mutates the caller's list itself. Passing entries with num 5, 0 and 7 posts
		// two entries, and the caller's list keeps only those two afterwards.
		invenGoodsList.RemoveAll(x => x.num == 0);
        return HttpRequestFactory.Post(url, invenGoodsList);
	}

	public static HttpRequest UseInven(InvenGoods invengoods)
	{
		// Use and sell address goods by type and subtype in the path, not by num.
		return HttpRequestFactory.Get(ApiConstants.Url($"/inven/use/{invengoods.goodsType}/{invengoods.subType}"));
	}

	public static HttpRequest SellInven(InvenGoods invengoods)
	{
		return HttpRequestFactory.Get(ApiConstants.Url($"/inven/sell/{invengoods.goodsType}/{invengoods.subType}"));
	}

	public static HttpRequest LoadLabAll(long userNum)
	{
        return HttpRequestFactory.Get(ApiConstants.Url("/lab/all/{0}", userNum));
    }

	public static HttpRequest SaveLab(LabGoods lab)
	{
        // The lab number appears in the path and again inside the posted body.
        return HttpRequestFactory.Post(ApiConstants.Url("/lab/set/{0}", lab.labNum), lab);
    }

	public static HttpRequest SetMainLab(long labNum)
	{
        return HttpRequestFactory.Get(ApiConstants.Url("/lab/main/{0}", labNum));
    }

	public static HttpRequest AddLab(long userNum)
	{
        return HttpRequestFactory.Get(ApiConstants.Url("/lab/new/{0}", userNum));
    }

    /// <summary>
    /// On success, the inventory manager is refilled from the response and the tournament start
    /// time is updated before the optional callback runs.
    /// </summary>
    public static void RequestInven(Action<InvenResult> resCallback = null)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request(Inven(), delegate(RequestDelegateError err, InvenResult res)
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Replace(res.invenGoodsList);
            AcSingleton<AcTournamentManager>.Instance.p_startDtm = res.tournamentStartDtm;
            resCallback?.Invoke(res);
        });
    }

    public static void RequestSaveInven(List<InvenGoods> invenGoodsList, Action<InvenResult> resCallback = null)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request(SaveInven(invenGoodsList), delegate(RequestDelegateError err, InvenResult res)
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            
            // The inventory is rebuilt from what the server returns, not from the list that was
            // sent. This wrapper leaves the tournament start time unchanged.
            AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Replace(res.invenGoodsList);
            resCallback?.Invoke(res);
        });
    }

    /// <summary>
    /// Adds the inventory list and tournament start time to what the base result class carries.
    /// </summary>
    public class InvenResult : CommunityRequsetResult
    {
        public List<InvenGoods> invenGoodsList;
        [JsonConverter(typeof(MicrosecondEpochConverter))]
        public DateTime tournamentStartDtm;
    }

    public class LabResult
    {
        public List<LabGoods> labList;
    }

    public class AddLabResult
    {
        public LabGoods labInfo;
    }
}
public static class NavPresetApi
{
	public static HttpRequest list()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/navpreset"));
	}

	public static HttpRequest changePresetItem(NavPreset navPreset)
	{
		return HttpRequestFactory.Post(ApiConstants.Url("/navpreset/preset"), navPreset);
	}

	public static HttpRequest addGroup(string groupName)
	{
		// The group name is concatenated raw into the path rather than passed as a placeholder
		// argument.
		return HttpRequestFactory.Get(ApiConstants.Url("/navpreset/group/add/" + groupName));
	}

	public static HttpRequest resetGroup(NavPresetGroup navPresetGroup)
	{
		// Reset addresses the group only by its groupId.
		return HttpRequestFactory.Get(ApiConstants.Url("/navpreset/group/reset/" + navPresetGroup.groupId));
	}

	public static HttpRequest changeGroupName(NavPresetGroup navPresetGroup)
	{
        // The whole group object, not just its name, is posted as the body.
        return HttpRequestFactory.Post(ApiConstants.Url("/navpreset/group"), navPresetGroup);
	}

	/// <summary>
	/// The nav-preset wrappers share one pattern: toggle the overlay, return early after logging an
	/// error, and otherwise forward the result without touching shared state.
	/// </summary>
	public static void RequestList(Action<listResult> resCallback)
	{
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request(list(), delegate (RequestDelegateError err, listResult res)
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            resCallback?.Invoke(res);
		});
	}

	public static void RequestChangePresetItem(NavPreset preset, Action<listResult> resCallback)
	{
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request(changePresetItem(preset), delegate (RequestDelegateError err, listResult res)
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            resCallback?.Invoke(res);
        });
    }

	public static void RequestAddGroup(string groupName, Action<AddGroupResult> resCallback)
	{
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request(addGroup(groupName), delegate (RequestDelegateError err, AddGroupResult res)
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            resCallback?.Invoke(res);
        });
    }

	public static void RequestResetGroup(NavPresetGroup navPresetGroup, Action<ResetGroupResult> resCallback)
	{
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request(resetGroup(navPresetGroup), delegate (RequestDelegateError err, ResetGroupResult res)
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            resCallback?.Invoke(res);
        });
    }

	/// <summary>
	/// Renaming reuses ResetGroupResult, since both responses carry a single group.
	/// </summary>
	public static void RequestChangeGroupName(NavPresetGroup navPresetGroup, Action<ResetGroupResult> resCallback)
	{
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request(changeGroupName(navPresetGroup), delegate (RequestDelegateError err, ResetGroupResult res)
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            resCallback?.Invoke(res);
        });
    }

    /// <summary>
    /// List response for preset groups. RequestList and RequestChangePresetItem both read into it.
    /// </summary>
    public class listResult : CommunityRequsetResult
    {
        public List<NavPresetGroup> navPresetGroups;
    }

    public class AddGroupResult
    {
        public NavPresetGroup navPresetGroup;
    }

    public class ResetGroupResult
    {
        public NavPresetGroup navPresetGroup;
    }
}

/*
 * Sends purchase proofs from Unity IAP, Steam microtransactions and DMM to the game server, then
 * applies the server's reward result to the local player state. Each store path builds a first
 * HTTP request plus a lambda that builds an identical one, and hands both to RequestIAPResult.
 * RequestIAPResult shows a loading overlay and sends the request. On error, a message box lets the
 * user retry up to MAX_RETRY_COUNT times. On success, ResponsePurchase updates characters,
 * inventory, attendance records and lobby UI. The cached product id and token are read later by
 * asynchronous callbacks, so they must be set before a purchase starts.
 */
using System;
using BlackSurvival.Model;
using Neptune.Http;
using Newtonsoft.Json.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.Purchasing;
using Product = UnityEngine.Purchasing.Product;
using UnityEngine.UI;


/// <summary>
/// Implements IStoreListener, so Unity IAP reports initialization, purchases and failures through
/// the four listener methods below.
/// </summary>
public sealed class AcPurchaseCore : IStoreListener
{
    /// <summary>
    /// IAP Value
    /// </summary>
    public IStoreController p_storeController { get; private set; }

    /// <summary>
    /// Set only in OnInitialized, together with p_storeController.
    /// </summary>
    public IExtensionProvider p_extensionProvider { get; private set; }
    /// <summary>
    /// Starts as SUCCESS in the constructor and becomes FAILED only after OnInitializeFailed has
    /// used up MAX_INIT_COUNT retries; OnInitialized sets it back to SUCCESS.
    /// </summary>
    private AcInitializeState _initializeState;

    /// <summary>
    /// Steam Value
    /// </summary>
    private Callback<MicroTxnAuthorizationResponse_t> microTxnAuthorizationResponse;

    /// <summary>
    /// Product id remembered before a Steam transaction, because CallBackSteamTxn receives only an
    /// order id from Steam.
    /// </summary>
    private string _iapProductIdCache;
    /// <summary>
    /// Token copied into the receipt built in OnPurchase; SetIAPProductIdCache clears it.
    /// </summary>
    private string _iapTokenCache;

    /// <summary>
    /// Together with _token and _isRestore, records the request most recently sent by
    /// RequestIAPResult, overwritten on every send and retry.
    /// </summary>
    private string _inAppProductId;
    private string _token;
    private bool _isRestore;
    /// <summary>
    /// Set to zero in RequestIAPReward and raised by one before each user-confirmed retry in
    /// RequestIAPResult.
    /// </summary>
    private int _purchaseRetryCount;

    /// <summary>
    /// PurchaseResult Data
    /// </summary>
    public (string productId, string token, bool isRestore) PurchaseResultData
    {
        // Reads the three values recorded by the latest RequestIAPResult call.
        get { return (_inAppProductId, _token, _isRestore); }
    }

    public AcPurchaseCore()
    {
        // Registers CallBackSteamTxn to run whenever Steam delivers a microtransaction
        // authorization response; the handle is kept in the field.
        microTxnAuthorizationResponse =
            Callback<MicroTxnAuthorizationResponse_t>.Create(CallBackSteamTxn);
        _initializeState = AcInitializeState.SUCCESS;
    }

    /// <summary>
    /// Empties both purchase caches; OnInitializeFailed calls this again on each allowed retry.
    /// </summary>
    public void StartInitialize()
    {
        _iapTokenCache = string.Empty;
        _iapProductIdCache = string.Empty;
    }

    #region Purchase Logic
    private const int MAX_INIT_COUNT = 5;
    private const int MAX_RETRY_COUNT = 3;
    private int _initRetryCount = 0;

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Post-increment compares the old count: with MAX_INIT_COUNT 5, failures one to five take
        // this branch and the sixth sets FAILED.
        if (_initRetryCount++ < MAX_INIT_COUNT)
        {
            AcLogger.LogError("[AcPurchaseCore.OnInitializeFailed] Initialize Failed || " + error);
            StartInitialize();
        }
        else
        {
            AcLogger.LogError("[AcPurchaseCore.OnInitializeFailed] Initialize Final Failed");
            _initializeState = AcInitializeState.FAILED;
        }
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason failureReason)
    {
        // Show(false, …) hides the loading overlay left up while the purchase was in progress.
        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10);

        AcSingleton<EventLogger>.Instance.LogPurchaseOnFailed(item, failureReason);

        AcLogger.Log("[AcPurchaseCore.OnPurchaseFailed] Purchase failed: id = {0} || reason = {1}",
            item.definition.id, failureReason);
    }

    /// <summary>
    /// The stored controller is what GetPurchasableIAPItem and ConfirmPendingPurchase depend on.
    /// </summary>
    public void OnInitialized(IStoreController storeController, IExtensionProvider extensionProvider)
    {
        p_storeController = storeController;
        p_extensionProvider = extensionProvider;

        _initializeState = AcInitializeState.SUCCESS;

        AcLogger.DebugColor("[AcPurchaseCore.OnInitialized] Initialzed Success", Color.green);
    }

    /// <summary>
    /// Tells Unity IAP that every purchase is complete, without further work in this method.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs eventArgs)
    {
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// 주어진 ProductId에서 IAP 구매 가능한 아이템을 검색합니다.
    /// </summary>
    public Product GetPurchasableIAPItem(string productId)
    {
        // Returns null until OnInitialized has stored the controller.
        if (p_storeController == null)
        {
            AcLogger.LogError("[AcPurchaseCore.GetPurchasableItem] _storeController is Null");
            return null;
        }

        return p_storeController.products.WithID(productId);
    }

    /// <summary>
    /// Builds a server receipt from a Unity IAP purchase and requests its reward as a non-restore.
    /// The receipt combines the Store and Payload fields of the receipt JSON, the cached token, the
    /// product and transaction ids, and the user's encrypted number.
    /// </summary>
    private void OnPurchase(PurchaseEventArgs eventArgs)
    {
        // JObject returns null for a missing key, so a receipt without Store or Payload makes the
        // ToString calls below throw.
        var json = JObject.Parse(eventArgs.purchasedProduct.receipt);

        json["Payload"].ToString();

        var inAppReceipt = new InAppReceipt();
        inAppReceipt.token = _iapTokenCache;
        inAppReceipt.productId = eventArgs.purchasedProduct.definition.id;
        inAppReceipt.transactionId = eventArgs.purchasedProduct.transactionID;
        inAppReceipt.store = json["Store"].ToString();
        inAppReceipt.receiptData = json["Payload"].ToString();
        inAppReceipt.encryptedUserNum = AcSingleton<AcUserConfig>.Instance.GetEncryptedUserNum();
        RequestIAPReward(inAppReceipt, false);
    }

    /// <summary>
    /// Public entry for server reward requests; isRestore marks a request made for a stored receipt
    /// rather than a new purchase.
    /// </summary>
    public void RequestIAPReward(InAppReceipt receipt, bool isRestore)
    {
        _purchaseRetryCount = 0;

        AcLogger.Debug("[AcPurchaseCore.RequestIAPReward] RequestIAPReward || " + receipt.receiptData);

        // The lambda captures the receipt, so each retry builds a fresh request with the same
        // content as firstReq.
        var firstReq = ProductApi.InAppPurchase(receipt, receipt.productId, receipt.token);
        RequestIAPResult(firstReq, () => ProductApi.InAppPurchase(receipt, receipt.productId, receipt.token),
            receipt.productId, receipt.token, isRestore);
    }
    #endregion

    #region Steam Purchase Logic
    /// <summary>
    /// Runs when Steam answers a microtransaction. The authorized flag is only logged, and the
    /// order id is sent to the server with the cached product id.
    /// </summary>
    private void CallBackSteamTxn(MicroTxnAuthorizationResponse_t callback)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10);

        AcLogger.DebugHighlight($"[AcPurchaseManager.CallBackSteamTxn] Result || {(callback.m_bAuthorized > 0)}");
        // The ulong order id is sent as its decimal string.
        RequestIAPReward_Steam(_iapProductIdCache, callback.m_ulOrderID.ToString());
    }

    private void RequestIAPReward_Steam(string productId, string orderId)
    {
        var firstReq = ProductApi.InAppReceiptSteam(orderId);
        // Steam requests record an empty token and are never restores.
        RequestIAPResult(firstReq, () => ProductApi.InAppReceiptSteam(orderId),
            productId, "", false);
    }
    #endregion

    #region Dmm Purchase Logic

    public void StartDmmTxn(string productId)
    {
    }

    /// <summary>
    /// Sends the DMM order details for server verification, recording the fixed token "DMM:NONE"
    /// for this request.
    /// </summary>
    private void RequestIAPReward_Dmm(string productId, string orderId, string viewerId, string onetimeToken)
    {
        var firstReq = ProductApi.InAppReceiptDmm(productId, orderId, viewerId, onetimeToken);
        RequestIAPResult(firstReq, () => ProductApi.InAppReceiptDmm(productId, orderId, viewerId, onetimeToken),
            productId, "DMM:NONE", false);
    }
    #endregion

    #region XSOLLA Purchase Logic

    public void RequestXsollaReward(string productId, bool isRestore)
    {
    }
    #endregion

    #region Common Logic

    /// <summary>
    /// Records the request, shows the overlay and sends it. On error it offers a retry built by
    /// retryHttp, re-entering this method; on success it forwards the result to ResponsePurchase.
    /// </summary>
    private void RequestIAPResult(HttpRequest req, Func<HttpRequest> retryHttp,
        string productId, string token, bool isRestore)
    {
        // Recorded before sending, so PurchaseResultData describes the request in flight, retries
        // included.
        _inAppProductId = productId;
        _token = token;
        _isRestore = isRestore;

        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10);

        RequestDelegate.request<ProductApi.PurchaseResult>(req, false,
            (err, res) =>
            {
                if (err != null)
                {
                    AcLogger.Log("[AcPurchaseCore.RequestIAPResult] request Failed");
                    // The local time is shown to the user in both error messages as a reference.
                    var nowDateTime = System.DateTime.Now;
                    // Without a message box no dialog or retry is offered, but the failure is
                    // still logged and the overlay hidden.
                    if (AcSingleton<AcUIManager>.Instance.p_messageBox != null)
                    {
                        // With MAX_RETRY_COUNT 3, retries are offered at counts 0, 1 and 2. At
                        // count 3 only the contact message appears.
                        if (_purchaseRetryCount < MAX_RETRY_COUNT)
                        {
                            string additionalMessage = String.Empty;

                            additionalMessage = LocalizationDB.Dynamic("PAYMENTFAILED");

                            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                                $"{additionalMessage} ({nowDateTime})",
                                LocalizationDB.Dynamic("상품 구매 오류 발생"),
                                AcE_MESSAGE_BOX_TYPE.PURCHASE_RETRY_OK, (type) =>
                                {
                                    // 확인
                                    if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.CONFIRM)
                                    {
                                        // Raised before the retry is sent, so the limit counts
                                        // confirmed retries.
                                        _purchaseRetryCount++;
                                        // retryHttp() builds a new request; the recursive call
                                        // records the ids again and shows the overlay again.
                                        RequestIAPResult(retryHttp(), retryHttp, productId, _token, isRestore);
                                    }
                                });
                        }
                        else
                        {
                            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                                LocalizationDB.StringFormat("스크린샷을 찍어 문의제보 부탁드립니다\\n주문번호 :: {0}", nowDateTime),
                                LocalizationDB.Dynamic("상품 구매 오류 발생"),
                                AcE_MESSAGE_BOX_TYPE.None, null);
                        }
                    }

                    AcLogger.LogError("[AcPurchaseManager.RequestIAPResult] " + err.message);
                    AcSingleton<EventLogger>.Instance.LogPurchaseResult(false, productId, err.errorType.ToString());
                    // Hidden right away; a retry started from the dialog shows it again.
                    AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10);

                    return;
                }

                ResponsePurchase(productId, res);
            });
    }

    /// <summary>
    /// Applies a successful server result. Analytics and the success log run first, then the method
    /// returns early if provideResult is null. Otherwise it updates the character, purchase
    /// history, inventory, attendance records and lobby UI, and ends by notifying
    /// AcPurchaseManager.
    /// </summary>
    public void ResponsePurchase(string productId, ProductApi.PurchaseResult res)
    {
        var product = GameDB.product.Find(productId);

        if (product != null)
        {
            // Reported in KRW for every store; skipped when the product id is not found in GameDB.
            AcSingleton<AcPluginLogManager>.Instance.TrackEvent_Purchase(productId, product.price, "KRW");
        }

        // Logged as a success even when provideResult turns out to be null below.
        AcSingleton<EventLogger>.Instance.LogPurchaseResult(true, productId, "");

        AcLogger.Log("[AcPurchaseCore.ResponsePurchase] success || product id = {0}", productId);

        {
            // With no provideResult nothing is granted locally: only the overlay is hidden, with
            // no success message and no ExecuteOnPurchased.
            if (res.provideResult == null)
            {
                AcLogger.LogError("[AcPurchaseCore.ResponsePurchase] purchaseResult is null");
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                return;
            }

            var productName = AcProductConfig.GetProductName(productId);
            switch (productName)
            {
                // Character packs replace the currently entered character with the server's copy
                // of the same class, if the results contain one.
                case ProductName.CHARACTER_PACK:
                    if (res.provideResult.results != null)
                    {
                        var resultResultItem = res.provideResult.results.Find(x =>
                            x.character != null &&
                            x.character.characterClass ==
                            AcSingleton<AcPlayerInfo>.Instance
                                .p_enterCharacter.characterClass);

                        if (resultResultItem != null)
                        {
                            AcSingleton<AcPlayerInfo>.Instance.UpdateEnterCharacter(resultResultItem.character);
                        }
                    }
                    break;
                default:
                    // League-up products add the product id mapped from productName to
                    // AcPurchaseManager's purchase history.
                    if (AcProductConfig.IsLeagueUpProduct(productName))
                    {
                        AcLogger.SimpleTraceError($"LeagueUp Progress");
                        AcSingleton<AcPurchaseManager>.Instance.AddPurchaseHistory(
                            AcProductConfig.GetProductId(productName));
                    }
                    break;

            }

            AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Update(res.provideResult.invenGoods, true);

            // Attendance records are matched by eventId: an existing record is overwritten in
            // place, otherwise the new one is appended.
            if (res.attendanceEventRecord != null)
            {
                if (AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords
                        .Find(x => x.eventId == res.attendanceEventRecord.eventId) !=
                    null)
                {
                    AcLogger.SimpleTraceError($"AttendanceEventRecord Progress [if]");

                    // 이미 해당 끌리는 상품이 있는 경우
                    // 새 상품으로 바꿔줌
                    var insertIndex = AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords.FindIndex(x =>
                        x.eventId == res.attendanceEventRecord.eventId);
                    AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords[insertIndex] =
                        res.attendanceEventRecord;
                }
                else
                {
                    AcLogger.SimpleTraceError($"AttendanceEventRecord Progress [else]");
                    // 새로운 상품의 경우
                    AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords.Add(
                        res.attendanceEventRecord);
                }
            }

            AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Update(res.provideResult.invenGoods, true);

            // A null goods list sets p_isInstantForceRefresh on the inventory manager.
            if (res.provideResult.invenGoods == null)
            {
                AcSingleton<AcPlayerInfo>.Instance.p_invenManager
                    .p_isInstantForceRefresh = true;
                AcLogger
                    .SimpleTraceError($"res.privideResult.invenGoods is Null");
            }
            else
            {
                AcLogger.SimpleTraceError($"{res.provideResult.invenGoods}");
            }

            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                LocalizationDB.Dynamic("상품 구매 성공"), AcE_MESSAGE_BOX_TYPE.OK, null);

            // The navigation bar's goods list is refreshed only while the lobby scene is loaded.
            if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
                AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh(null);

            if (AcProductConfig.IsLeagueUpProduct(productName))
            {
                // League-up purchases also request the full inventory from the server again.
                InvenApi.RequestInven(null);
            }

            // ForceRefresh runs before ExecuteOnPurchased, which receives the raw server result.
            AcSingleton<AcPurchaseManager>.Instance.ForceRefresh();
            AcSingleton<AcPurchaseManager>.Instance.ExecuteOnPurchased(res);
        }
    }

    /// <summary>
    /// Saves a receipt to the user's restore list, creating an empty list when none is stored.
    /// AddReceipt skips tokens that are already present.
    /// </summary>
    private void CreatePurchaseHistory(InAppReceipt receipt)
    {
        var restorePayments = AcSingleton<AcUserConfig>.Instance.GetRestorePayments();
        if (restorePayments == null)
            restorePayments = new AcRestorePayments();

        restorePayments = restorePayments.AddReceipt(receipt);
        AcSingleton<AcUserConfig>.Instance
            .UpdateRestorePayment(restorePayments);
    }

    #endregion

    #region IAP Control

    /// <summary>
    /// Needs OnInitialized to have run first, because p_storeController is used without a null
    /// check.
    /// </summary>
    public void ConfirmPendingPurchase(string productId)
    {
        var product = p_storeController.products.WithID(productId);
        p_storeController.ConfirmPendingPurchase(product);
    }

    public AcInitializeState GetInitializeState()
    {
        return _initializeState;
    }

    /// <summary>
    /// A new product id clears the token, so SetIAPTokenCache must be called after this method, not
    /// before.
    /// </summary>
    public void SetIAPProductIdCache(string productId)
    {
        _iapProductIdCache = productId;
        _iapTokenCache = String.Empty;
    }

    public void SetIAPTokenCache(string token)
    {
        _iapTokenCache = token;
    }

    #region IAP Creator

    /// <summary>
    /// Builds a Unity IAP catalog from IapData.xml, keeping only child elements whose Platform is
    /// BELROBEX; an element without Platform counts as GOOGLE and is skipped. An item is added only
    /// if Id, Type, GooglePrice, ApplePriceTire, GoogleId, AppleId, Local, Title and Desc are all
    /// present. Any missing attribute drops that item without notice.
    /// </summary>
    private ProductCatalog CreateIapProductCatalog()
    {
        var catalog = new ProductCatalog();

        var reader = new AcXml();
        // If the file does not load, an empty catalog is returned.
        if (reader.Load("IapData.xml", true))
        {
            var platform = AcE_IAP_PLATFORM.BELROBEX;
            foreach (var node in reader.GetRootChild("IapData").p_xmlElement.ChildNodes)
            {
                var xmlNode = new AcXmlNode(node as System.Xml.XmlElement);
                // Child nodes that are not elements become null through the "as" cast and are
                // skipped.
                if (xmlNode.p_xmlElement == null)
                    continue;

                var platformValue = string.Empty;
                var IapPlatform = AcE_IAP_PLATFORM.GOOGLE;
                if (xmlNode.GetAttr("Platform", ref platformValue))
                {
                    // Upper-cased before conversion, so "belrobex" and "BELROBEX" both match.
                    IapPlatform = AcEnum.Convert<AcE_IAP_PLATFORM>(platformValue.ToUpper());
                }

                if (IapPlatform != platform)
                    continue;


                var iapProduct = new ProductCatalogItem();
                // After the platform check, platformValue is reused to hold Type, GooglePrice and
                // ApplePriceTire in turn.
                if (xmlNode.GetAttr("Id", ref iapProduct.id) &&
                    xmlNode.GetAttr("Type", ref platformValue))
                {
                    iapProduct.type = AcEnum.Convert<ProductType>(platformValue);
                    if (xmlNode.GetAttr("GooglePrice", ref platformValue))
                    {
                        // decimal.Parse throws on non-numeric text, which stops the whole catalog
                        // build.
                        iapProduct.googlePrice = new Price
                        {
                            value = decimal.Parse(platformValue)
                        };

                        if (xmlNode.GetAttr("ApplePriceTire", ref platformValue))
                        {
                            iapProduct.applePriceTier = int.Parse(platformValue);

                            var iapGoogleId = String.Empty;
                            var iapAppleId = String.Empty;

                            if (xmlNode.GetAttr("GoogleId", ref iapGoogleId) &&
                                xmlNode.GetAttr("AppleId", ref iapAppleId))
                            {
                                // Store ids are keyed by Unity IAP's store names for the App Store
                                // and Google Play.
                                iapProduct.SetStoreID("AppleAppStore", iapAppleId);
                                iapProduct.SetStoreID("GooglePlay", iapGoogleId);

                                var locale = "";
                                var localeTitle = "";
                                var localeDesc = "";

                                if (xmlNode.GetAttr("Local", ref locale) &&
                                    xmlNode.GetAttr("Title", ref localeTitle) &&
                                    xmlNode.GetAttr("Desc", ref localeDesc))
                                {
                                    iapProduct.defaultDescription =
                                        new LocalizedProductDescription
                                        {
                                            googleLocale = AcEnum.Convert<TranslationLocale>(locale),
                                            Title = localeTitle,
                                            Description = localeDesc
                                        };

                                    catalog.Add(iapProduct);
                                }
                            }
                        }
                    }
                }
            }
        }

        return catalog;
    }

    #endregion

    #endregion
}

/*
 * Shows the pass episode archive in a scroll view. Awake sets the background, title and scroll
 * view, and Start gives the scroll view its item prefab. Each scene change requests notices and
 * progress from the manager. From the reply it builds one AcArchiveItemInfo per existing episode,
 * adds a trailing episode-0 entry, and hands the list to the scroll view.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

public class AcUIL_AglaiaPassArchive : AcUIScene
{
	private AcUIScrollView _scrollView;
	private List<AcArchiveItemInfo> _itemInfoList = new List<AcArchiveItemInfo>();
	private const string AGLAIA_PASS_ARCHIVE_ITEM_PREFABS = "UIL_AglaiaPass_Archive_Item";

	public override void _Awake()
	{
		AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Bg", false).mainTexture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D("Background_Page");
		AcGameObject.FindComponent<AcUIScrollView>(gameObject, "ScrollView", out _scrollView);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "SB_AP_33", true);
	}

	public override void _Start()
	{
		_scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab(AGLAIA_PASS_ARCHIVE_ITEM_PREFABS));
	}

	public override void _ChangeScene(AcE_UI_PART partType)
	{
		AcSingleton<AcAglaiaPassManager>.Instance.RequestAglaiaPassEpisodeList((List<Notice> noticeList, List<AglaiaPassProgress> progressList, RequestDelegateError err) =>
		{
			// On error, the list and the scroll view keep what the last successful reply produced,
			// because this return comes before the Clear.
			if (err != null)
				return;

			_itemInfoList.Clear();

			for (int i = 0; i < noticeList.Count; i++)
			{
				// Episodes are numbered by notice position: noticeList[0] is episode 1 and
				// noticeList[2] is episode 3. A position whose episode GameDB lacks is skipped.
				int episode = i + 1;

				if (!GameDB.aglaiaPass.IsExistEpisode(episode))
					continue;

				AglaiaPassProgress progress = progressList.Find(x => x.episode == episode);

				Product product = GameDB.product.GetAglaiaPassTicket(episode);
				// An episode with no progress record is never marked clear.
				bool isClear = progress != null && GameDB.aglaiaPass.IsClearEpisode(progress.episode, progress.point);

				_itemInfoList.Add(new AcArchiveItemInfo(episode, product, noticeList[i], progress, isClear));
			}

			// Trailing placeholder with no ticket or notice. The item view shows only its texture,
			// and a click on it shows a message.
			_itemInfoList.Add(new AcArchiveItemInfo(0, null, null, null, false));
			_scrollView.SetData(_itemInfoList, false);
			AcSingleton<AcUIManager>.Instance.ResetPrevScene();
		}, false);
	}

	public override void _CloseScene() { }

	public override bool _OnBack() { return false; }
}

public class AcArchiveItemInfo
{
	public int episode;
	public Product ticket;
	public Notice notice;
	public AglaiaPassProgress progress;
	public bool isClear;

	public AcArchiveItemInfo(int episode, Product ticket, Notice notice, AglaiaPassProgress progress, bool isClear)
	{
		this.episode = episode;
		this.ticket = ticket;
		this.notice = notice;
		this.progress = progress;
		this.isClear = isClear;
	}
}

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 왼쪽 로그.
/// </summary>
public class SpectateLogPanel : MonoBehaviour
{
    public UIPanel panel;
    public UIScrollView scrollView;
    public UITable table;

    private GameObject logPrefab;

    private List<SpectateLiveLogItem> logItems = new List<SpectateLiveLogItem>();
    private List<LogParagraph> logs = new List<LogParagraph>();

    private bool scrolling;
    private int index;

    private const int MAX_ITEM_COUNT = 22;

    private void Awake()
    {
        logPrefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("SpectatorLog");

        for (int i = 0; i < MAX_ITEM_COUNT; i++)
        {
            var item = NGUITools.AddChild(table.gameObject, logPrefab).GetComponent<SpectateLiveLogItem>();
            item.Clear();
            logItems.Add(item);
        }

        table.Reposition();
        scrollView.ResetPosition();

        panel.onClipMove = (a) => 
        {
            Routine();
        };
    }

    public void Routine()
    {
        if (!scrolling) return;

        if(logItems[0].IsShowing())
        {
            if (index == 0) return;
            MoveToFirst(logItems[logItems.Count - 1]);
            index--;
        }
        else if (logItems[logItems.Count - 1].IsShowing())
        {
            if (index+MAX_ITEM_COUNT >= logs.Count) return;
            MoveToLast(logItems[0]);
            index++;
        }
    }

    private void MoveToFirst(SpectateLiveLogItem logItem)
    {
        // 처음 containter 사이즈 측정용 
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(logItem.transform);

        LogParagraph log = logs[index-1];
        logItem.UpdateLog(log);
        
       logItems.RemoveAt(logItems.Count-1);
        logItems.Insert(0,logItem);

        for (int i = 0; i < logItems.Count; i++)
        {
            logItems[i].gameObject.name = string.Format("{0:000000}", i);  //children sort
        }

        scrolling = false;

        // NGUI 의 경우 Scroll View 의 Move는 y= 0 인경우 움직이지 않으며, y 값은 scroll View 패널의 clip range 와 container 사이즈 비율에 따라서 움직이는 값이 다르다.
        // 현재 가장 첫번째 로그는 아작 테이블의 컨테이너에 붙지 않은 상태인데( 동적으로 변경시키고 있는 중 ) 셀 하나 즉 containter 높이 만큼 움직여 줘야 하는데,
        // ( 컨테이너는 다음 프레임에 붙기 때문,  하지만 ScrollView move 는 바로 반영되기 때문에 이렇게 처리 해 줘야 함.)
        // 그래서.. 컨테이너 사이즈 측정시 collider 포함시키면 사이즈가 작아짐.. Collider 가 max 값이 더 크기 때문에.. 여기서는 Collider 는 제외 한다

        float height = Mathf.Abs(bounds.extents.y)*2;
        scrollView.MoveRelative(new Vector3(0,-height,0));

        StartCoroutine(_Reposition());
    }

    private void MoveToLast(SpectateLiveLogItem logItem)
    {
        // 처음 containter 사이즈 측정용 
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(logItem.transform);

        LogParagraph log = logs[index+ MAX_ITEM_COUNT];
        logItem.UpdateLog(log);

        logItems.RemoveAt(0);
        logItems.Add(logItem);

        for (int i = 0; i < logItems.Count; i++)
        {
            logItems[i].gameObject.name = string.Format("{0:000000}", i);  //children sort
        }
        scrolling = false;

        // NGUI 의 경우 Scroll View 의 Move는 y= 0 인경우 움직이지 않으며, y 값은 scroll View 패널의 clip range 와 container 사이즈 비율에 따라서 움직이는 값이 다르다.
        // 현재 가장 첫번째 로그는 아작 테이블의 컨테이너에 붙지 않은 상태인데( 동적으로 변경시키고 있는 중 ) 셀 하나 즉 containter 높이 만큼 움직여 줘야 하는데,
        // ( 컨테이너는 다음 프레임에 붙기 때문,  하지만 ScrollView move 는 바로 반영되기 때문에 이렇게 처리 해 줘야 함.)
        // 그래서.. 컨테이너 사이즈 측정시 collider 포함시키면 사이즈가 작아짐.. Collider 가 max 값이 더 크기 때문에.. 여기서는 Collider 는 제외 한다

        float height = (int)Mathf.Abs(bounds.extents.y) * 2;
        scrollView.MoveRelative(new Vector3(0, height, 0));

        StartCoroutine(_Reposition());
    }



    IEnumerator _Reposition()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        table.Reposition();

        scrolling = true;
    }

    public void UpdateLog(long time, string message, params Object[] images)
    {
        var log = new LogParagraph(time, message, images);
        logs.Insert(0, log);

        if (gameObject.activeInHierarchy)
        {
            AcSoundManager.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_CHAT);
            StartCoroutine(_UpdateLog());
        }
        
    }

    public IEnumerator _UpdateLog()
    {
        for (int i = 0; i < logItems.Count; i++)
        {
            if (i < logs.Count)
            {
                logItems[i].UpdateLog(logs[i]);
                logItems[i].gameObject.name = string.Format("{0:000000}", i);  //children sort
            }
        }

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        scrolling = false;

        table.Reposition();
        scrollView.ResetPosition();            

        scrolling = logs.Count > MAX_ITEM_COUNT;
        index = 0;                      
    }

    // 외부 Object 때문에 extensions 로 정의할 수 없는 경우.
    public class LogParagraph
    {
        private long time;
        private string message;
        private List<Object> images = new List<Object>();

        public LogParagraph(long time, string message, params Object[] images)
        {
            this.time = time;
            this.message = message;
            if (images != null && images.Length > 0)
            {
                this.images.AddRange(images);
            }
        }

        public string TimeLabel
        {
            get
            {
                int totalSeconds = Mathf.FloorToInt(time * .001f);
                int minutes = totalSeconds / 60;
                int seconds = totalSeconds % 60;
                return (string.Format("[{0:00}:{1:00}]", minutes, seconds));
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
        }

        public bool ExistImage
        {
            get
            {
                return images != null && images.Count > 0;
            }
        }

        public List<Object> Images
        {
            get
            {
                return images;
            }
        }
    }
}

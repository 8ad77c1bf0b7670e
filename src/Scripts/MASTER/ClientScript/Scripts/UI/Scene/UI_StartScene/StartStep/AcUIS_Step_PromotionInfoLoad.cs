/*
 * Start-up step that fetches promotion notices, stores them on AcPlayerInfo, numbers them and
 * waits for the first notice's texture before ending. If there are no notices the step ends at
 * once, and a failed request retries after one second.
 */
using UnityEngine;
using BlackSurvival.Model;

/// <summary>
/// 서버로부터 배너 정보를 내려 받는 단계.
/// </summary>
public class AcUIS_Step_PromotionInfoLoad : AcUIS_StepBase
{
    private AcNoticeTextureLoader _textureLoader;

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "NoticeTextureLoader", ref _textureLoader);
    }

    protected override void _Excute()
    {
        SetStateUI("Doing down promotion info and resources");
        NoticeApi.RequestNotice(NoticeType.PROMOTION, (res) =>
        {
            AcSingleton<AcPlayerInfo>.Instance.p_promotionNotice = res.notices;
            if (AcSingleton<AcPlayerInfo>.Instance.p_promotionNotice != null && AcSingleton<AcPlayerInfo>.Instance.p_promotionNotice.Count > 0)
            {
                var index = 0;
                foreach (var notice in AcSingleton<AcPlayerInfo>.Instance.p_promotionNotice)
                {
                    // Ids follow list order from 0: three notices get 0, 1 and 2.
                    notice.id = index++;
                }

                // Only the first notice's texture is loaded here, and End runs from the loader's
                // callback.
                StartCoroutine(_textureLoader.LoadTexture(AcSingleton<AcPlayerInfo>.Instance.p_promotionNotice[0], texture => {
                    End();
                }, true));
            }
            else
            {
                End();
            }
        }
        , () =>
        {
            // Reruns the whole step, which also resets the state label.
            DelayCall(_Excute, 1f);
        });
    }
}

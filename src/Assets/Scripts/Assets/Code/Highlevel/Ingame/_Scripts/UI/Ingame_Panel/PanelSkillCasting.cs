using System;
using UnityEngine;

using BlackSurvival.Model;

/// <summary>
/// 스킬 시전할 때 던전에서만 표시되는 작은 시계 창
/// </summary>
public class PanelSkillCasting : Ingame_Panel<PanelSkillCasting>
{
    public UIProgressBar progressBar;
    public UILabel label;
    public UISprite icon;

    private Action endCallback = null;
    private float duration;
    private float progressValue = 0;
    private bool isEnable = false;
    
    private int skillId = 0;

    public delegate void EffectHandler(int skillId);
    
    /// <summary>
    /// CastingStart에 연출을 연결하여 준다.
    /// </summary>
    public EffectHandler OnPlayEffectStart;
    /// <summary>
    /// CastingEnd에 연출을 연결하여 준다.
    /// </summary>
    public EffectHandler OnPlayEffectEnd;

    /// <summary>
    /// 진행 중인 캐스팅을 취소할 때
    /// </summary>
    public EffectHandler OnStopEffect;

    protected override void _Awake()
    {
        SetOption(Options.Closable);
        AddOption(Options.BlockBackEvent);
        
        // 시작할 때 패널을 비활성화
        gameObject.SetActive(false);
    }

    protected override void OnOpen() { 
        // Socket과 현재 Panel을 연결해 준다.
        SingletonMonoBehaviour<IngameProgress>.Instance.UpdateObservers += Progress;
    }

    protected override void OnClose() { 
        if(SingletonMonoBehaviour<IngameProgress>.Instance != null) {
            // Socket과 현재 Panel의 연결을 끊어준다.
            SingletonMonoBehaviour<IngameProgress>.Instance.UpdateObservers -= Progress;
        }
    }

    /// <summary>
    /// 캐스팅 중단 시 초기 상태로 초기화 해줌
    /// </summary>
    private void Reset() {
        isEnable = false;
        SetProgressBar(1);
    }

    /// <summary>
    /// 캐스팅 진행
    /// </summary>
    /// <param name="tick"></param>
    void Progress(float tick)
    {
        // 진행중일 때만 진행 처리
        // 진행도 체크 해서 진행도 초과하면 완료 Callback 실행
        if (isEnable)
        {
            progressValue += tick;
            if (progressValue > duration)
            {
                progressValue = duration;
                isEnable = false;
                SetProgressBar(1);

                close();

                if (endCallback != null)
                {
                    endCallback();

                    if(OnPlayEffectEnd != null) {
                        OnPlayEffectEnd(skillId);
                    }

                    endCallback = null;
                }

            }
            else
            {
                SetProgressBar(progressValue / duration);
            }
        }
    }

    /// <summary>
    /// 진행도를 현재 값으로 세팅
    /// </summary>
    /// <param name="value"></param>
    private void SetProgressBar(float value)
    {
        value = Mathf.Clamp(value, 0f, 1f);
        progressBar.value = value;
    }

    /// <summary>
    /// 패킷으로 받은 데이터로 UI 초기화
    /// </summary>
    /// <param name="skillId">시전하는 스킬 아이디</param>
    /// <param name="duration">지속 시간</param>
    /// <param name="icon">대기 이미지 이름</param>
    /// <param name="text">대기 텍스트</param>
    /// <param name="endCallback">지속시간 지나면 작동하는 콜백</param>
    public void StartProgress(int skillId, float duration, string icon, string text, Action endCallback)
    {
        // 이펙트 처리
        this.skillId = skillId;
        if(skillId != 0) {
            if(OnPlayEffectStart != null) {
                SkillData data = GameDB.skill.Find(skillId);

                // 인게임에서 스킬로그를 캐스팅 이펙트 시작할 때 보여주게 하는 옵션이라면
                if(data != null && data.skillLogNotiType == SkillLogNotiType.Cast_Effect) {
                    OnPlayEffectStart(skillId);
                }
            }
        }
        
        openPopup();

        label.text = text;
        this.icon.spriteName = icon;
        
        gameObject.SetActive(true);

        this.isEnable = true;
        this.progressValue = 0;
        this.duration = duration;
        this.endCallback = endCallback;   
    }
    
    /// <summary>
    /// 캐스팅 패널을 숨긴다
    /// </summary>
    public void Hide()
    {
        if(skillId != 0 && OnStopEffect != null) {
            OnStopEffect(skillId);
        }

        // 강제 BattleManager 종료
        if(Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle) {
            BattleManager.Instance.ForceEndBattle();
        }

        if(Ingame.inst.game.gameStatus == GameContext.IngameStatus.FieldCasting) {
            Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
        }

        if(Ingame_Panel<Ingame_Basic>.inst != null && Ingame_Panel<Ingame_Basic>.inst.GetActiveAction()) {
            Ingame_Panel<Ingame_Basic>.inst.SetActiveAction(false);
        }

        Reset();
        close();
    }
}

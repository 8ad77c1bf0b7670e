using System;
using BlackSurvival.Model;

/// <summary>
/// 대전 기록을 관리하는 "싱글톤 클래스"
/// </summary>
public class AcTournamentManager : AcSingleton<AcTournamentManager>
{
	#region members

	private TournamentApi.TournamentSummary _summary;

	private AcE_TOURNAMENT_MODE _selectedMode = AcE_TOURNAMENT_MODE.Tomas;

	private LeagueBorder _selectedLeagueBorder;

	#endregion members

	#region property

	public TournamentApi.TournamentSummary p_summary
	{
		get { return _summary; }
		set { _summary = value; }
	}

	public AcE_TOURNAMENT_MODE p_selectedMode
	{
		get
		{
			if (_summary.IsParticipated())
			{
				return AcEnum.ConvertInt<AcE_TOURNAMENT_MODE>(_summary.userEntryList[0].tournamentMode);
			}
			else
			{
				return _selectedMode;
			}
		}
		set { _selectedMode = value; }
	}

	public LeagueBorder p_selectedLeagueBorder
	{
		get
		{
			if (_summary.IsParticipated())
			{
				return _summary.userEntryList[0].leagueBorder;
			}
			else
			{
				return _selectedLeagueBorder;
			}
		}
		set { _selectedLeagueBorder = value; }
	}

	public DateTime p_startDtm { get; set; }

	#endregion property

	public void RequestApi_Summary(Action cb = null)
    {        
        AcSingleton<AcUIManager>.Instance.p_loading.Show();

		RequestDelegate.request<TournamentApi.TournamentSummary>(TournamentApi.getTournamentSummery(),
															(err, res) =>
															{
																AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
																if (err != null)
																{
																	AcLogger.LogError(err.message);
																	return;
																}

																_summary = res;

																if( _summary.tournament != null )
																	p_startDtm = _summary.tournament.startDtm;
																
																if (cb != null)
																	cb();
															});
	}

	#region 선택상태들

	public bool IsCanSelectMode()
	{
		return (_summary.stage == 1 && GetParticipantStatus() == TournamentParticipantStatus.ENTRY);
	}

	#endregion 선택상태들

	/// <summary>
	/// 진행 중일 경우에만 순위 데이터를 지속적으로 받아와야 할 필요가 있는지 여부(타임 어택 제외!)
	/// </summary>
	/// <returns></returns>
	public bool IsCollectingRankData()
	{
		if (IsEnd())
			return false;
		else
		{
			return _summary.stage == 1;
		}
	}

	public int GetStageRank(int stage)
	{
		if (_summary.IsParticipated(stage))
		{
			return _summary.userEntryList.Find(x => x.stage == stage).ranking;
		}
		return 0;
	}

	/// <summary>
	/// 다음 단계 진출 여부(TOP3안에 들었는지 안들었는지 여부) true == 탈락(실패), false == 진출(성공)
	/// </summary>
	/// <returns></returns>
	public bool IsDropOutForPrevStage()
	{
		if (_summary.IsParticipated())
		{
			var status = GetParticipantStatus();
			switch (status)
			{
				case TournamentParticipantStatus.FINISH:
					return false;

				case TournamentParticipantStatus.ENTRY:
					{
						var entry = _summary.userEntryList.Find(x => x.stage == (_summary.stage - 1));
						//입장은 했지만 룸 생성은 하지 않는 케이스가 가능하므로 null체크 함. true를 줌으로써. 입장은 안함.
						if (entry == null)
							return true;

						return entry.ranking > 3;
					}

				case TournamentParticipantStatus.PARTICIPATE:
					{
						var entry = _summary.userEntryList.Find(x => x.stage == _summary.stage);
						if (entry == null || entry.ranking == 0 || entry.ranking > 3)
							return true;
					}
					break;
			}
		}

		return false;
	}

	#region 시간 딜레이 관련

	/// <summary>
	/// 해당 스테이지의 진행시간 + 입장시간(MatchingTime)
	/// </summary>
	/// <returns></returns>
	private int GetStageTotalTime()
	{
		return _summary.modeSetting.matchingDuration + _summary.modeSetting.stageDuration;
	}

	/// <summary>
	/// 해당 스테이지의 시작시간
	/// </summary>
	/// <param name="stage"></param>
	/// <returns></returns>
	private DateTime GetStageStartTime(int stage)
	{
		return p_startDtm.AddMinutes(GetStageTotalTime() * (stage - 1));
	}

	/// <summary>
	/// 해당 스테이지의 매칭 마감 시간
	/// </summary>
	/// <param name="stage"></param>
	/// <returns></returns>
	private DateTime GetStageEnterDeadLine(int stage)
	{
		return GetStageStartTime(stage).AddMinutes(_summary.modeSetting.matchingDuration);
	}

	/// <summary>
	/// 해당 스테이지의 남은 입장 시간
	/// </summary>
	/// <param name="stage"></param>
	/// <returns></returns>
	private TimeSpan GetRemainTimeToEnterDeadLine(int stage)
	{
		return GetStageEnterDeadLine(stage) - DateTime.Now;
	}

	#endregion 시간 딜레이 관련

	public TournamentParticipantStatus GetParticipantStatus()
	{
		if (IsEnd())
		{
			return TournamentParticipantStatus.FINISH;
		}
		else
		{
			if (IsCanEnter())
			{
				return TournamentParticipantStatus.ENTRY;
			}
			else
			{
				if (IsProgress())
					return TournamentParticipantStatus.PARTICIPATE;
			}
		}

		return TournamentParticipantStatus.FINISH;
	}

	/// <summary>
	/// 대전 오픈까지 남은 시간, 대전의 다음 오픈시간, 남은시간을 리턴하며 종료상태가 아닐경우에 시간은 의미없이 표현한다.
	/// </summary>
	/// <returns></returns>
	public TimeSpan GetRemainTimeForOpen()
	{
		if (IsEnd())
		{
			return p_startDtm - DateTime.Now;
		}
		return new TimeSpan(999, 00, 00);
	}

	/// <summary>
	/// 입장가능 상태 여부(MatchTime안에 속해있는지를 보여준다.)
	/// </summary>
	/// <returns></returns>
	public bool IsCanEnter()
	{
		return GetRemainTimeToEnterDeadLine(_summary.stage).TotalSeconds > 0;
	}

	/// <summary>
	/// (해당 스테이지) 입장 남은 시간
	/// </summary>
	/// <returns></returns>
	public string GetRemainTimeToString_For_EnterDeadLine(bool isElectronicClock)
	{
		if (IsCanEnter())
		{
			return AcTime.GetTimeToString_AutoUseTwoUnit((int)(GetRemainTimeToEnterDeadLine(_summary.stage).TotalSeconds), isElectronicClock);
		}
		else
		{
			return AcTime.GetTimeToString_AutoUseTwoUnit(0, isElectronicClock);
		}
	}

	/// <summary>
	/// 진행중인 상태인지 여부를 보여줌 (입장(Match시간)은 지나고 해당스테이지 진행시간 안에 포함)
	/// </summary>
	/// <returns></returns>
	public bool IsProgress()
	{
		return (DateTime.Now >= GetStageStartTime(_summary.stage) && DateTime.Now < GetStageStartTime(_summary.stage + 1));
	}

	/// <summary>
	/// (해당 스테이지) 진행 종료 남은 시간
	/// </summary>
	/// <returns></returns>
	public string GetRemainTimeToString_For_EndStage()
	{
		return AcTime.GetTimeToString_AutoUseTwoUnit((int)(GetStageStartTime(_summary.stage + 1) - DateTime.Now).TotalSeconds, false);
	}

	/// <summary>
	/// 모든 공식 토너먼트가 끝났는지 판단
	/// 
	/// 주의! 시작 상태를 체크 하는 곳을 참조 하지 마시고, 중앙 서버의 summary 정보만 참조 하자!
	/// </summary>
	/// <returns></returns>
	public bool IsEnd()
	{
		// 주의!이상태는 서버팀이 데이터를 지워준 상태이다. 
		// 새로운 대전이 열리기 전 잠시 서버에 summary없이 응답한다고 함.
		// 이후 새로운 대전의 이벤트 시간이 더 넘어갔다면 서버 predie 상태인데 이 시점도 클라에서 처리 못해준다고 하였음.
		// 시작시간이 다를 떄를 대비하여 작성 합니다.

		if (p_startDtm > DateTime.Now)
			return true;

		if (_summary == null || _summary.stage == 0 || _summary.tournament == null)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 마지막 스테이지 여부
	/// </summary>
	/// <returns></returns>
	public bool IsFinalStage()
	{
		if (IsEnd())
			return false;

		return _summary.stage == _summary.modeSetting.maxStage;
	}

	/// <summary>
	/// 해당 stage가 마지막 스테이지 인지 여부
	/// </summary>
	/// <param name="stage"></param>
	/// <returns></returns>
	public bool IsFinalStage(long stage)
	{
		if (_summary != null && _summary.modeSetting != null)
			return stage == _summary.modeSetting.maxStage;
		else
			return stage == 2;
	}

	/// <summary>
	/// 주말 여부
	/// </summary>
	/// <returns></returns>
	public bool IsWeekend()
	{
		var dow = _summary.serverTime.DayOfWeek;

		return dow == DayOfWeek.Saturday || dow == DayOfWeek.Sunday;
	}
}

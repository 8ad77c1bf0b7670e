/*
 * Data models for a character vote feature, filled by Newtonsoft from short JSON keys, with a few
 * helpers. VoteCharacterRank adds an open flag kept only on the client and looks up names and
 * textures in GameDB.character by characterClass. VotePhase compares its begin, end and two open
 * timestamps with DateTime.Now. From that it decides whether voting is possible, whether the phase
 * is current and which result stage applies. The other classes only carry fields.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BlackSurvival.Model
{
	public class VoteCharacterRank
	{
        [JsonProperty("snm")]
        public int seasonNum;

        [JsonProperty("chc")]
        public int characterClass;
        [JsonProperty("pha")]
        public int phaseType;
        [JsonProperty("rnk")]
        public int rank;
        [JsonProperty("vcn")]
        public int voteCount;
        [JsonProperty("vgr")]
        public int voteGrade;
        [JsonProperty("rrt")]
        public float rankRatio;	//랭크 증감 변화의 비율

        [JsonProperty("phd")]
        public int phaseDetail;	//진행한 예선

        /// <summary>
        /// Private and without a JsonProperty attribute, so Newtonsoft leaves it alone. It starts
        /// false and changes only through SetOpenFlag.
        /// </summary>
        private bool isOpened;

        public void SetOpenFlag(bool isOpen)
        {
            this.isOpened = isOpen;
        }

        /// <summary>
        /// This lookup and the two texture getters each query GameDB.character again with
        /// characterClass rather than keeping the found entry.
        /// </summary>
        public string CharacterName()
        {
            return GameDB.character.Find(this.characterClass).Name;
        }

        public bool IsOpened() {
            return this.isOpened;
        }

        public Texture2D GetFullTexture()
        {
            return GameDB.character.Find(this.characterClass).DefaultSkin;
        }

        public Texture2D GetProfileTexture()
        {
            return GameDB.character.Find(this.characterClass).ProfileTexture;
        }
	}

    /// <summary>
    /// 캐릭터 투표 순위
    /// </summary>
    public class VoteCountRank
    {
        [JsonProperty("unm")]
        public long userNum;	//유저번호
        [JsonProperty("nnm")]
        public string nickname;
        [JsonProperty("snm")]
        public int seasonNum;	//시즌번호
        [JsonProperty("rnk")]
        public int rank;
        [JsonProperty("vcn")]
        public int vote;
    }

    /// <summary>
    /// 일간/월간 투표 유저간 팬값 통계
    /// </summary>
    public class VoteStatistics : VoteCountRank
    {
        [JsonProperty("stt")]
        public readonly int statisticsType; //통계냈던 종류 (DAILY, MONTHLY)
        [JsonProperty("pha")]
        public readonly int phase;  //통계를 냈던 종류
    }

	public class VotePhase
	{
		[JsonProperty("snm")]
		public int seasonNum;	    //시즌번호
		[JsonProperty("pha")]
		public int phaseType;	    //투표단계
		[JsonProperty("bdtm"), JsonConverter(typeof(MicrosecondEpochConverter))]
		public DateTime beginDtm;	//투표시작일시
		[JsonProperty("edtm"), JsonConverter(typeof(MicrosecondEpochConverter))]
		public DateTime endDtm;	    //투표종료일시
		[JsonProperty("odtm"), JsonConverter(typeof(MicrosecondEpochConverter))]
		public DateTime openDtm;    //중간결과공개일시
		[JsonProperty("odtm2"), JsonConverter(typeof(MicrosecondEpochConverter))]
		public DateTime openDtm2;   //중간결과공개일시2
		[JsonProperty("vcn")]
		public int voteCount;	    //남은투표횟수
        [JsonProperty("srk")]
        public int safeRank;        //완결리스트등수

        /// <summary>
        /// IsPhaseTab and IsEndPhase test the same phaseType value, 200, so they always return
        /// opposite results.
        /// </summary>
        public bool IsPhaseTab()
		{
            return this.phaseType != 200;
		}

        /// <summary>
        /// Both conditions must hold: the time is before endDtm, and at least one vote is left. A
        /// voteCount of 0 or less blocks voting even inside the time window.
        /// </summary>
        public bool IsPossibleVote()
        {
            if (DateTime.Now < this.endDtm && this.voteCount > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The window includes beginDtm and excludes endDtm, so at exactly endDtm the phase is no
        /// longer current.
        /// </summary>
        public bool IsCurruntPhase()
        {
            if (this.beginDtm <= DateTime.Now && DateTime.Now < this.endDtm)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The comparisons are strict, so at exactly openDtm or openDtm2 the matching result is not
        /// yet due. Any other PhaseDetail value returns false.
        /// </summary>
        public bool IsTimeToShowMidResult(PhaseDetail phaseDetail)
        {
            switch (phaseDetail)
            {
                case PhaseDetail.MIDDLE_RESULT:
                    return (this.openDtm < DateTime.Now);
                case PhaseDetail.MIDDLE_RESULT_2:
                    return (this.openDtm2 < DateTime.Now);
                default:
                    return false;
            }
        }

        /// <summary>
        /// The checks run in order. With openDtm at 10:00 and openDtm2 at 12:00, 9:00 gives
        /// MIDDLE_RESULT, 11:00 and exactly 12:00 give MIDDLE_RESULT_2, and 12:01 gives END_RESULT.
        /// </summary>
        public PhaseDetail GetCurrentResultPositon()
        {
            if (DateTime.Now < this.openDtm)
            {
                return PhaseDetail.MIDDLE_RESULT;
            }
            else if (this.openDtm2 < DateTime.Now)
            {
                return PhaseDetail.END_RESULT;
            }
            else
            {
                return PhaseDetail.MIDDLE_RESULT_2;
            }
        }

        /// <summary>
        /// True only when phaseType is anything other than 101 and voteCount is exactly 0; a
        /// negative count does not qualify.
        /// </summary>
        public bool IsVisableResult()
        {
            if (this.phaseType != 101 && this.voteCount == 0)
			{
				return true;
			}
            else
			{
				return false;
			}
        }

        /// <summary>
        /// True only when exactly one vote is left.
        /// </summary>
        public bool IsFinalPhase()
        {
            if (this.voteCount == 1)
            {
                return true;
            }

            return false;
        }

        public bool IsEndPhase()
        {
            if (this.phaseType == 200)
            {
                return true;
            }
            return false;
        }
	}

    public class VoteResult
	{
        [JsonProperty("chc")]
		public int characterClass;
        [JsonProperty("chrm")]
		public Dictionary<int, int> characterRankMap;
	}

	public class VoteUserRank
	{
        [JsonProperty("unm")]
        public long userNum;    //투표를 한 유저
        [JsonProperty("nnm")]
        public string nickname;
        [JsonProperty("snm")]
        public int seasonNum;	//시즌번호
        [JsonProperty("chc")]
        public int characterClass;	//투표한 캐릭터
        [JsonProperty("rnk")]
        public int rank;	        //유저의 랭킹
        [JsonProperty("crnk")]
        public int characterRank;	//투표한 캐릭터의 랭킹
        [JsonProperty("vcn")]
        public int voteCount;	    //투표수
    }
}

/*
 * Plays background music. A src containing "_" is read as Category_Value; only the Map category is
 * accepted, and its value is converted to FieldType and passed as an int. Any other src is
 * converted whole to a lobby BGM type. The command does not block and finishes on its first
 * Update.
 */
using BlackSurvival.Model;
using System;
using UnityEngine;

namespace Scenario.ScenarioMethods
{
    class Bgm : ScenarioMethod
    {
        public override string GetID()
        {
            return "bgm";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }

        public override void Start(JobContext context)
        {
            string str = context.GetValue("src");
            if (str.Contains("_"))
            {
                // 구역의 카테고리에 해당하는 배경음
                string[] split = str.Split('_');
                // For a src "Map_X", split[0] is "Map" and split[1] is "X", converted to
                // FieldType. Any parts after the second underscore are ignored.
                string category = split[0];
                if (category == "Map")
                    AcSingleton<AcSoundManager>.Instance.PlayBgm((int)AcEnum.Convert<FieldType>(split[1]));
                else
                    AcLogger.LogError("[ScenarioMethod.Bgm] Src 파라미터에 문제가 있습니다.");
            }
            else
            {
                // 연출용 배경음
                AcSingleton<AcSoundManager>.Instance.PlayBgm(AcEnum.Convert<AcE_LOBBY_BGM_TYPE>(str));
            }
        }

        public override bool Update(JobContext context)
        {
            return true;
        }
    }
}

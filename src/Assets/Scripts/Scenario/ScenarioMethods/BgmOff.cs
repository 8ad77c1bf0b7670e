/*
 * Stops the current background music through the sound manager, without blocking, and finishes on
 * its first Update.
 */
using BlackSurvival.Model;
using UnityEngine;

namespace Scenario.ScenarioMethods
{
    class BgmOff : ScenarioMethod
    {
        public override string GetID()
        {
            return "bgmOff";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }

        public override void Start(JobContext context)
        {
            AcSingleton<AcSoundManager>.Instance.StopBgm();
        }

        public override bool Update(JobContext context)
        {
            return true;
        }
    }
}

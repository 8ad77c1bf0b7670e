/*
 * Non-blocking analytics command. It needs a non-empty "name". If a "token" value is present, that
 * token is sent as the event. Otherwise three known names are mapped to event log enum values and
 * the matching value is sent. Any other name without a token is logged as an error and nothing is
 * sent, and the job finishes on its first Update either way.
 */
using BlackSurvival.Model;
using UnityEngine;

namespace Scenario.ScenarioMethods
{
    public class EventTracker : ScenarioMethod
    {
        public override string GetID()
        {
            return "trackingEvent";
        }
        protected override bool IsBlockMethod()
        {
            return false;
        }

        public override void Start(JobContext context)
        {

            // A missing key and an empty name both log an error and abort before anything is sent.
            if (!context.IsContainsValue("name"))
            {
                AcLogger.LogError("[ScenarioMethod.EventTracker] eventName is not found");
                return;
            }

            string eventName = context.GetValue<string>("name");
            AcLogger.Debug("[ScenarioMethod.EventTracker] eventName = " + eventName);

            if (string.IsNullOrEmpty(eventName))
            {
                AcLogger.LogError("[ScenarioMethod.EventTracker] eventName is null");
                return;
            }

            string eventToken = string.Empty;
            AcPluginLogManager.AcE_EVENT_LOG_TYPE eventLog = AcPluginLogManager.AcE_EVENT_LOG_TYPE.None;

            // A token takes precedence: when present, the name is not matched against the known
            // names and appears only in log output.
            if (context.IsContainsValue("token"))
            {
                eventToken = context.GetValue<string>("token");
                AcLogger.Debug("[ScenarioMethod.EventTracker] eventToken = {0}", eventToken);
            }
            
            else
            {
                // Only these three names map to a log type; any other name leaves eventLog at
                // None.
                switch (eventName)
                {
                    case "tutorialGetLighter":
                        {
                            eventLog = AcPluginLogManager.AcE_EVENT_LOG_TYPE.TutorialGetLighter;
                        }
                        break;
                    case "tutorialGetWater":
                        {
                            eventLog = AcPluginLogManager.AcE_EVENT_LOG_TYPE.TutorialGetWater;
                        }
                        break;
                    case "tutorialCraftBoilingWater":
                        {
                            eventLog = AcPluginLogManager.AcE_EVENT_LOG_TYPE.TutorialCraftBoilingWater;
                        }
                        break;
                }
            }

            // Example: name "tutorialGetWater" with no token sets eventLog to TutorialGetWater,
            // passes this check and is sent through the enum overload. A token key with an empty
            // value skips the name mapping, leaves eventLog at None and lands here.
            if (string.IsNullOrEmpty(eventToken) && eventLog == AcPluginLogManager.AcE_EVENT_LOG_TYPE.None)
            {
                AcLogger.LogError("[ScenarioMethod.EventTracker] evenToken is null / eventName = {0} / eventLog = {1}", eventName, eventLog.ToString());
                return;
            }
            
            // The token path and the enum path are exclusive, so at most one event is sent per
            // job.
            if (!string.IsNullOrEmpty(eventToken))
            {
                AcLogger.DebugHighlight("[ScenarioMethod.EventTracker] send event name = {0} / token = {1}", eventName, eventToken);
                AcSingleton<AcPluginLogManager>.Instance.TrackEvent(eventToken);
            }
            else if (eventLog != AcPluginLogManager.AcE_EVENT_LOG_TYPE.None)
            {
                AcLogger.DebugHighlight("[ScenarioMethod.EventTracker] send event log = {0} / token = {1}", eventLog.ToString(), eventToken);
                AcSingleton<AcPluginLogManager>.Instance.TrackEvent(eventLog);
            }
            


        }
    }
}

/*
 * Runs the 'keyControl' command, which supports only the back key: 'enable' set to 'true' lets the
 * back key work, any other value makes BackKeyControl ignore it, and other keys are logged as
 * errors.
 */
namespace Scenario.ScenarioMethods
{

	internal class KeyControl : ScenarioMethod
	{
		public override string GetID()
		{
			return "keyControl";
		}

		protected override bool IsBlockMethod()
		{
			return false;
		}

		public override void Start(JobContext context)
		{
			string value = context.GetValue("key");

			if( value == "back")
			{
				MonoBehaviourInstance<BackKeyControl>.inst.ignoreBackKey = (context.GetValue("enable") == "true" ? false : true);
			}
			else
			{
				AcLogger.LogError("[IngameUIContext] 적합하지 않은 key : {0}", new object[] { context.GetValue("key") });
			}
		}

		public override bool Update(JobContext context)
		{
			return true;
		}
	}
}

/*
 * Runs the 'fieldTimer' command: Start shows a fake field time from 'timer' and, for type 'stop',
 * also stops it; Update completes on the first call.
 */
namespace Scenario.ScenarioMethods.Tutorial
{

	internal class FieldTimer : ScenarioMethod
	{
		public override string GetID()
		{
			return "fieldTimer";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			Ingame_Basic.inst.ShowFakeTime(context.GetValue<int>("timer"));

			if (context.GetValue("type") == "stop")
			{
				Ingame_Basic.inst.StopFakeTimer();
			}
		}

		public override bool Update(JobContext context)
		{
			return true;
		}
	}
}

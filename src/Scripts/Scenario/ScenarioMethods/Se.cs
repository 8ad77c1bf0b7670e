/*
 * Runs the 'se' command, converting 'src' to a sound effect type and playing it once; Update
 * completes on the first call.
 */
namespace Scenario.ScenarioMethods
{

	internal class Se : ScenarioMethod
	{
		public override string GetID()
		{
			return "se";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			AcSingleton<AcSoundManager>.Instance.PlayFx(AcEnum.Convert<AcE_SOUND_FX_TYPE>(context.GetValue("src")));
		}

		public override bool Update(JobContext context)
		{
			return true;
		}
	}
}

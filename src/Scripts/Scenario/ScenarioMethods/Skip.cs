/*
 * Runs the 'skip' command. 'show' sets the localized description and shows SkipUI, then blocks
 * until its skip flag is set; 'hide' hides it and completes at once; Release resets SkipUI.
 */
namespace Scenario.ScenarioMethods
{

	internal class Skip : ScenarioMethod
	{
		private string type;

		public override string GetID()
		{
			return "skip";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			type = context.GetValue("type");

			switch (type)
			{
				case "show":
					{
						MonoBehaviourInstance<SkipUI>.inst.desc = LocalizationDB.Dynamic(context.GetValue("desc"));
						MonoBehaviourInstance<SkipUI>.inst.SetAlpha(1f);
						break;
					}
				case "hide":
					{
						MonoBehaviourInstance<SkipUI>.inst.SetAlpha(0f);
						break;
					}
			}
		}

		public override bool Update(JobContext context)
		{
			// Types other than 'show' and 'hide' also wait for the skip flag.
			if (MonoBehaviourInstance<SkipUI>.inst.GetSkipFlag() || type == "hide")
			{
				return true;
			}

			return false;
		}

		public override void Release()
		{
			MonoBehaviourInstance<SkipUI>.inst.Reset();
		}
	}
}

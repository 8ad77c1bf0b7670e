/*
 * Runs the 'introControl' command against the IntroUI under the ScenarioManager. 'start' sets the
 * title, plays the intro and completes at once; 'wait' blocks until the intro direction ends;
 * 'waitNormalGame' blocks until an IntroEffect exists and is not playing.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods
{

	internal class IntroControl : ScenarioMethod
	{
		private ScenarioUI.IntroUI intro;

		public override string GetID()
		{
			return "introControl";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public IntroControl()
		{
			// Looked up once per instance by the child path 'Intro'.
			intro = AcGameObject.FindComponent<ScenarioUI.IntroUI>(MonoBehaviourInstance<ScenarioManager>.Instance.transform, "Intro");
		}

		public override void Start(JobContext context)
		{
			string value = context.GetValue("type");

			switch (value)
			{
				case "start":
					{
						intro.SetIntroTitle(context.GetValue("text"));
						intro.ShowDirecting_Intro();
						break;
					}
				case "wait":
					break;
			}
		}

		public override bool Update(JobContext context)
		{
			string value = context.GetValue("type");

			switch (value)
			{
				case "start":
					{
						return true;
					}
				case "wait":
					{
						if (!intro.isDoingDirection)
						{
							return true;
						}
						break;
					}
				case "waitNormalGame":
					{
						// While IntroEffect.inst is null the job keeps waiting.
						if (IntroEffect.inst != null && !IntroEffect.inst.IsPlaying)
						{
							return true;
						}
						break;
					}
			}

			return false;
		}
	}
}

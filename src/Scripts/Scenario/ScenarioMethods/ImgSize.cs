/*
 * Runs the 'imgSize' command, which resizes a pooled UITexture from its current widget size to a
 * target size over 'ms' milliseconds. Start records the starting size and computes the target.
 * Each Update looks the texture up by 'id' again and lerps the size, then snaps to the exact
 * target once the time is up.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods
{

	internal class ImgSize : ScenarioMethod
	{
		private float oriWidth;
		private float oriHeight;
		private float width;
		private float height;
		private float startTime;
		private float endTime;

		public override string GetID()
		{
			return "imgSize";
		}

		protected override bool IsBlockMethod()
		{
			return false;
		}

		public override void Start(JobContext context)
		{
			UITexture uITexture = MonoBehaviourInstance<UITexturePool>.inst.GetTexture(context.GetValue("id"));

			float ms = context.GetValue<float>("ms") * 0.001f;

			// The starting size is the widget's current size, not the source texture's.
			oriWidth = uITexture.width;
			oriHeight = uITexture.height;

			// Unless 'absolute' is exactly 'true', width and height are percentages of the source
			// texture in integer math: a 333 pixel texture at 50 gives 16650 / 100 = 166.
			if (context.GetValue("absolute") != "true")
			{
				width = uITexture.mainTexture.width * context.GetValue<int>("width") / 100;
				height = uITexture.mainTexture.height * context.GetValue<int>("height") / 100;
			}
			else
			{
				width = context.GetValue<int>("width");
				height = context.GetValue<int>("height");
			}

			startTime = Time.time;
			endTime = Time.time + ms;
		}

		public override bool Update(JobContext context)
		{
			// With 'ms' at 0 the deadline equals startTime, so this branch runs first and the
			// division below never sees a zero span.
			if (endTime <= Time.time)
			{
				MonoBehaviourInstance<UITexturePool>.inst.GetTexture(context.GetValue("id")).SetDimensions((int)width, (int)height);
				return true;
			}

			float t = (Time.time - startTime) / (endTime - startTime);

			MonoBehaviourInstance<UITexturePool>.inst.GetTexture(context.GetValue("id")).SetDimensions(
				(int)Mathf.Lerp(oriWidth, width, t),
				(int)Mathf.Lerp(oriHeight, height, t)
			);

			return false;
		}
	}
}

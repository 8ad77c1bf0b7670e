/*
 * Runs the 'noise' command on a pooled UITexture. Start turns on the _GrayScale shader value. Each
 * Update scrolls the uvRect vertically from 0 to 'speed' and raises _Noise from 0 to 'level' over
 * 'ms'. The final Update restores grayscale 0, the full uvRect and zero noise.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods
{

	internal class Noise : ScenarioMethod
	{
		private float startTime;
		private float endTime;
		private float duration;

		private string id;
		private float uvY;
		private float noise;

		public override string GetID()
		{
			return "noise";
		}

		protected override bool IsBlockMethod()
		{
			return false;
		}

		public override void Start(JobContext context)
		{
			id = context.GetValue("id");
			uvY = context.GetValue<float>("speed");

			noise = context.GetValue<float>("level");

			UITexture texture = MonoBehaviourInstance<UITexturePool>.inst.GetTexture(id);
			// Values go to the draw call's dynamic material when the texture has a draw call and
			// to its own material otherwise; Update picks the material the same way.
			if (texture.drawCall == null)
			{
				texture.material.SetFloat("_GrayScale", 1.0f);
			}
			else
			{
				texture.drawCall.dynamicMaterial.SetFloat("_GrayScale", 1.0f);
			}

			duration = context.GetValue<float>("ms") * 0.001f;
			endTime = Time.time + duration;
			startTime = Time.time;
		}

		public override bool Update(JobContext context)
		{
			UITexture texture = MonoBehaviourInstance<UITexturePool>.inst.GetTexture(id);
			if (endTime <= Time.time)
			{
				Material material = texture.drawCall == null ? texture.material : texture.drawCall.dynamicMaterial;
				material.SetFloat("_GrayScale", 0.0f);
				texture.uvRect = new Rect(0f,0f,1f,1f);
				material.SetFloat("_Noise", 0);
				return true;
			}

			// Fraction of the duration elapsed, so with ms 2000 and speed 0.5 the uv offset is
			// 0.25 after one second.
			float time = (Time.time - startTime) / duration;

			texture.uvRect = new Rect(0f, Mathf.Lerp(0, uvY, time), 1f,  1f);
			if (texture.drawCall == null)
			{
				texture.material.SetFloat("_Noise", Mathf.Lerp(0, noise, time));
			}
			else
			{
				texture.drawCall.dynamicMaterial.SetFloat("_Noise", Mathf.Lerp(0, noise, time));
			}

			return false;
		}
	}
}

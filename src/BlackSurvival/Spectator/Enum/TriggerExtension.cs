namespace BlackSurvival.Spectator.Enum
{
	// 관전 연출 트리거의 애니메이터 파라미터 이름: 트리거 이름 그대로 (텍스처, Live2D 애니메이터 모두)
	public static class TriggerExtension
	{
		public static string GetID(this Trigger trigger, SkinRenderer.SkinRenderType renderType)
		{
			return trigger.ToString();
		}
	}
}

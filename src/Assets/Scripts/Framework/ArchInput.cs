using System.Collections.Generic;

/// <summary>
/// 행동 하나에 묶인 키/축 입력
/// </summary>
public interface ArchInput
{
	bool isPressed { get; }
	bool isKeyDown { get; }
	bool isKeyUp { get; }
	float GetAxi();
	List<string> GetKeyCodes();
	bool IsUsedRecently();
}

using UnityEngine;
using Xunit;
using static TestScene_testc;

public class J23_SDRoomTests
{
	[Fact]
	public void TwoPlacedAvatarsFacingEachOtherTalkInBubbles()
	{
		EngineLoop.Reset();
		GameData();
		new GameObject("SDConfig").AddComponent<SDCharacterConfig>();
		new GameObject("SDTalk").AddComponent<SDTalkManager>();
		GameObject prefab = Resources.Load<GameObject>("SD_Character");
		GameObject body = Path(prefab, "Character");
		body.tag = "Talk";
		body.AddComponent<Animator>();
		body.AddComponent<BoxCollider2D>();
		body.AddComponent<SDCharacterAnimation>();
		body.AddComponent<SDTalk>();
		body.AddComponent<SDCharacter>();
		SDMessageBox box = Path<SDMessageBox>(prefab, "MessageBox");
		box.left = Path<UITexture>(prefab, "MessageBox/Left");
		box.right = Path<UITexture>(prefab, "MessageBox/Right");
		box.left_label = Path<UILabel>(prefab, "MessageBox/Left/Label");
		box.right_label = Path<UILabel>(prefab, "MessageBox/Right/Label");
		box.left_anim = Path<Animator>(prefab, "MessageBox/Left/Anim");
		box.right_anim = Path<Animator>(prefab, "MessageBox/Right/Anim");
		SDCharacterManager manager = new GameObject("SDCharacterManager").AddComponent<SDCharacterManager>();
		manager.sd_prefab = prefab;

		manager.AddAvatar(new AvatarType { p_code = 1, p_type = "1001" });
		manager.AddAvatar(new AvatarType { p_code = 2, p_type = "2001" });
		SDCharacter left = manager.transform.Find("SD_Character_1/Character").GetComponent<SDCharacter>();
		SDCharacter right = manager.transform.Find("SD_Character_2/Character").GetComponent<SDCharacter>();
		right.transform.localPosition = new Vector3(200f, 0f, 0f);
		right.transform.localRotation = SDDirection.LEFT.rotation();
		Assert.True(EngineLoop.RunUntil(() => left.GetComponent<SDTalk>().EnableTalk && right.GetComponent<SDTalk>().EnableTalk, 3000));
		left.SendMessage("OnTriggerEnter2D", right.GetComponent<BoxCollider2D>());
		right.SendMessage("OnTriggerEnter2D", left.GetComponent<BoxCollider2D>());
		EngineLoop.Step();

		Assert.True(MonoBehaviourInstance<SDTalkManager>.inst.CheckTalkingCharacter(1001) && MonoBehaviourInstance<SDTalkManager>.inst.CheckTalkingCharacter(2001));
		Assert.True(Path<UILabel>(left.transform.parent.gameObject, "MessageBox/Left/Label").gameObject.activeSelf);
		Assert.True(Path<UILabel>(right.transform.parent.gameObject, "MessageBox/Right/Label").gameObject.activeSelf);
		Assert.Equal("...", Path<UILabel>(right.transform.parent.gameObject, "MessageBox/Right/Label").text);
	}
}

using System.Collections.Generic;
using System.Reflection;
using BlackSurvival.Model;
using FMOD.Studio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J66_SoundTests
{
	static object Field(object owner, string name)
	{
		for (System.Type type = owner.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
			if (field != null)
				return field.GetValue(owner);
		}
		return null;
	}

	static string PathOf(EventInstance instance)
	{
		EventDescription description;
		instance.getDescription(out description);
		return description.path;
	}

	[Fact]
	public void BanksLoadThenBgmFollowsLobbyAndFieldAndUiSoundsWaitForTheStartSceneToEnd()
	{
		EngineLoop.Reset();
		SceneManager.buildSceneNames = new List<string>(System.Enum.GetNames(typeof(AcE_GAMESCENE_TYPE)));
		new GameObject("AcGlobalObject").AddComponent<AcGlobalObject>();
		EngineLoop.Step();
		AcSingleton<AcResourceManager>.Instance.Init();
		string master = "BlackSurvival_Sound_" + LocalizationDB.voiceLanguage + "_Master.strings.bytes";
		AcSingleton<AcResourceManager>.Instance.AddResource(master.ToUpper(), new AcAssetInfo(master, "sound", new UnityEngine.AssetBundle()));
		AcSoundManager sound = AcSingleton<AcSoundManager>.Instance;
		sound.Init();
		Assert.True(sound.IsInit());
		Assert.True(FMODUnity.RuntimeManager.IsLoaded("BlackSurvival_Sound_" + LocalizationDB.voiceLanguage + "_Master.strings"));

		sound.PlayBgm(AcE_LOBBY_BGM_TYPE.LOBBY);
		object bgm = Field(sound, "_soundBgm");
		EventInstance lobby = (EventInstance)Field(bgm, "_bgm");
		Assert.Equal("event:/AMB/Lobby", PathOf(lobby));
		sound.PlayBgm((int)FieldType.HARBOR);
		Assert.False(lobby.isValid());
		Assert.Equal("event:/AMB/AMB_SEA", PathOf((EventInstance)Field(bgm, "_bgm")));

		List<EventInstance> fx = (List<EventInstance>)Field(Field(sound, "_soundFx"), "eventList");
		sound.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN);
		Assert.Empty(fx);
		AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
		EngineLoop.Step();
		sound.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN);
		EngineLoop.Step();
		Assert.NotEmpty(fx);
		EventInstance click = fx[0];
		Assert.Equal("event:/SFX/UI", PathOf(click));
		EngineLoop.RunFor(4.9f);
		Assert.True(click.isValid());
		EngineLoop.RunFor(0.2f);
		Assert.False(click.isValid());

		sound.SetVolumeBgm(0.25f);
		Assert.Equal(0.25f, AcSingleton<AcUserConfig>.Instance.GetVolumeBGM());
		EngineLoop.Reset();
	}
}

/*
 * Plays voice announcements from FMOD events whose paths are built from a character type and a
 * voice-type name, and decides per voice type whether to start the sound at once or hand it to the
 * sound manager's queue. SetAnnounceCharacter binds the scene's default character, which
 * GetAnnounce uses whenever no character is passed in. Three fields keep the lobby-select, kill
 * and someone-die instances, so a new lobby or kill announcement can stop the previous one and
 * StopAllSound can stop all three. Playback durations come from each event's user properties
 * through GetAnnounceDuration.
 */
using UnityEngine;
using FMODUnity;
using FMOD.Studio;

public class AcSoundAnnounce : AcSoundBase
{
	const float DEFAULT_DURATION = 3f;

	/// <summary>
	/// Start as zero handles, so isValid is false until an announcement is stored.
	/// </summary>
	EventInstance _kill = new EventInstance() { handle = System.IntPtr.Zero };
	EventInstance _someoneDie = new EventInstance() { handle = System.IntPtr.Zero };
	EventInstance _lobbySelect = new EventInstance() { handle = System.IntPtr.Zero };
	AnnounceType _bindAnnounceType;
	MonologueType _bindMonologueType;

	public AcSoundAnnounce(AcSoundManager soundManager, float volume) : base(soundManager, volume)
	{
		// init
		_bindAnnounceType = null;
		_bindMonologueType = null;
	}

	/// <summary>
	/// 해당 씬에서 사용할 기본 Announce 타입 설정
	/// </summary>
	/// <param name="announceType"></param>
	public void SetAnnounceCharacter(AnnounceType announceType, MonologueType monologueType)
	{
		_bindAnnounceType = announceType;
		_bindMonologueType = monologueType;
	}

	/// <summary>
	/// (ex. lobby select) announce 재생
	/// </summary>
	/// <param name="announceType"></param>
	public void PlayAnnounce(AnnounceType announceType, AcE_ANNOUNCE_VOICE_TYPE voiceType)
	{
		// 전달 받은 announceType이 null 이면 return
		if (announceType == null || voiceType == AcE_ANNOUNCE_VOICE_TYPE.NONE)
		{
			AcLogger.LogError($"[AcSoundAnnounce.PlayAnnounce] announceType is Null or voiceType is NONE");
			return;
		}

		// Only one lobby-select announcement plays at a time: the previous one is stopped and
		// released before the new instance replaces it. The new instance auto-releases after the
		// duration read from user property "0".
		StopSound(_lobbySelect);

		_lobbySelect = GetAnnounce(voiceType, announceType);
		PlaySound(_lobbySelect, true, GetAnnounceDuration(_lobbySelect, 0));
	}

	/// <summary>
	/// 가지고 있는 bindAnnounce 로 재생
	/// </summary>
	/// <param name="voiceType"></param>
	public void PlayAnnounce(AcE_ANNOUNCE_VOICE_TYPE voiceType, int count = 0)
	{
		// 전달 받은 voiceType이 none 이면 return
		if (voiceType == AcE_ANNOUNCE_VOICE_TYPE.NONE)
		{
			AcLogger.LogError($"[AcSoundAnnounce.PlayAnnounce] voiceType is Null");
			return;
		}

		EventInstance soundInstance = CreateNullInstance();
		soundInstance = GetAnnounce(voiceType);

		if (soundInstance.isValid())
		{
			switch (voiceType)
			{
				case AcE_ANNOUNCE_VOICE_TYPE.alarm_game_start:
					soundManager.AddQueue(new SoundQueueInfo((soundInstance, (int)AcE_ANNOUNCE_GAMESTART.GAMESTART, GetAnnounceDuration(soundInstance, 0), 0, soundVolume)));
					break;
				case AcE_ANNOUNCE_VOICE_TYPE.alarm_survivor:
					// count must be a defined AcE_SURVIVOR_KEY value; it offsets the queue key
					// from P0 and names the duration property, e.g. count 3 gives key P0+3 and
					// reads user property "3".
					if (!CheckCount<AcE_SURVIVOR_KEY>(count))
						return;

					soundManager.AddQueue(new SoundQueueInfo((soundInstance, (int)AcE_ANNOUNCE_SURVIVOR.P0 + count, GetAnnounceDuration(soundInstance, count), count, soundVolume)));
					break;
				case AcE_ANNOUNCE_VOICE_TYPE.alarm_someone_die:
					// Only one someone-die announcement is kept: while the stored instance still
					// reports valid, the new request is dropped.
					if (_someoneDie.isValid())
						return;

					_someoneDie = soundInstance;
					soundManager.AddQueue(new SoundQueueInfo((soundInstance, (int)AcE_ANNOUNCE_SOMEONEDIE.DIE, GetAnnounceDuration(soundInstance, 0), 0, soundVolume)));
					break;
				case AcE_ANNOUNCE_VOICE_TYPE.alarm_megaphone_ban:
					// Ban and lab announcements check count against their own key enums but always
					// queue under one fixed key; count still selects the duration property.
					if (!CheckCount<AcE_BAN_KEY>(count))
						return;

					soundManager.AddQueue(new SoundQueueInfo((soundInstance, (int)AcE_ANNOUNCE_BAN.PICOFPLUMBER, GetAnnounceDuration(soundInstance, count), count, soundVolume)));
					break;
				case AcE_ANNOUNCE_VOICE_TYPE.alarm_lab:
					if (!CheckCount<AcE_LAB_KEY>(count))
						return;

					soundManager.AddQueue(new SoundQueueInfo((soundInstance, (int)AcE_ANNOUNCE_LAB.GENERATOR, GetAnnounceDuration(soundInstance, count), count, soundVolume)));
					break;
				case AcE_ANNOUNCE_VOICE_TYPE.alarm_kill:
					PlayKillAnnounce(soundInstance, count);
					break;
				// Voice types with no case are released at once, because nothing else will play or
				// free them.
				default:
					soundInstance.release();
					break;
			}
		}
	}

	/// <summary>
	/// kill announce 만 별도로 체크
	/// </summary>
	/// <param name="killCount"></param>
	void PlayKillAnnounce(EventInstance eventInstance, int killCount)
	{
		// Caps the count at the NUM_8 value, with no lower bound; the same number then serves both
		// as the timeline position and as the user-property name read for the duration.
		if (killCount > (int)AcE_ANNOUNCE_KILL.NUM_8)
			killCount = (int)AcE_ANNOUNCE_KILL.NUM_8;

		// The previous kill announcement fades out instead of cutting off, and it is released
		// before its handle is overwritten.
		StopSound(_kill, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
		_kill = eventInstance;
		PlaySound(_kill, killCount, true, GetAnnounceDuration(_kill, killCount));
	}

	/// <summary>
	/// instance 생성
	/// 	경로 -> event:/Announce/{announceType.p_type}/{voiceType}
	/// </summary>
	/// <param name="voiceType"></param>
	/// <returns></returns>
	EventInstance GetAnnounce(AcE_ANNOUNCE_VOICE_TYPE voiceType, AnnounceType announceType = null)
	{
		// Without an initialized sound manager, a zero-handle instance is returned, which
		// PlaySound and the isValid check in PlayAnnounce skip.
		if (!soundManager.IsInit())
		{
			AcLogger.LogError("[AcSoundAnnounce.GetAnnounce] soundManager Init Failed");
			return CreateNullInstance();
		}

		// An explicit type wins over the bound ones. A MonologueType builds a Monologue path from
		// its character class and texture; any other AnnounceType puts its p_type into the
		// Announce path.
		if (announceType != null)
		{
			switch (announceType)
			{
				case MonologueType monologueType:
					return CreateInstance($"event:/Monologue/{monologueType.p_characterClass}/{monologueType.p_texture}/{voiceType.ToString()}");
			}

			return CreateInstance("event:/Announce/" + announceType.p_type + "/" + voiceType.ToString());
		}
		else
		{
			// With no explicit type, a bound monologue takes precedence. Otherwise the bound
			// announce type's p_texture is used, falling back to "Tomas" when nothing is bound or
			// p_texture is null; e.g. alarm_kill with nothing bound gives
			// event:/Announce/Tomas/alarm_kill.
			if (_bindMonologueType != null)
				return CreateInstance($"event:/Monologue/{_bindMonologueType.p_characterClass}/{_bindMonologueType.p_texture}/{voiceType.ToString()}");

			string playCharacter = _bindAnnounceType?.p_texture ?? "Tomas";
			return CreateInstance("event:/Announce/" + playCharacter + "/" + voiceType.ToString());
		}
	}

	/// <summary>
	/// SoundQueueInfo에 등록하여 지연 재생하여 필요한 duration 생성
	/// </summary>
	/// <param name="instance"></param>
	/// <param name="type"></param>
	/// <returns></returns>
	float GetAnnounceDuration(EventInstance instance, int type)
	{
		// An invalid instance yields no valid description, so DEFAULT_DURATION (3 seconds) is
		// returned; otherwise the result is the float user property named after type, such as "0"
		// or the count.
		EventDescription eventDescription;
		instance.getDescription(out eventDescription);

		if (!eventDescription.isValid())
			return DEFAULT_DURATION;

		USER_PROPERTY eventUserProperty;
		eventDescription.getUserProperty(type.ToString(), out eventUserProperty);
		return eventUserProperty.floatValue();
	}

	/// <summary>
	/// count가 T에 정의된 값인지 검사
	/// </summary>
	/// <param name="count"></param>
	/// <typeparam name="T"></typeparam>
	/// <returns></returns>
	bool CheckCount<T>(int count) where T : System.Enum
	{
		return AcEnum.IsDefinedInt<T>(count);
	}

	public override void StopAllSound()
	{
		// The base call stops and releases the auto-release list. The three tracked announcements
		// are then stopped immediately, even if a fade-out is under way, and the manager is asked
		// to stop its queued sounds.
		base.StopAllSound();

		if (_kill.isValid())
		{
			_kill.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
			_kill.release();
		}

		if (_someoneDie.isValid())
		{
			_someoneDie.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
			_someoneDie.release();
		}

		if (_lobbySelect.isValid())
		{
			_lobbySelect.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
			_lobbySelect.release();
		}

		soundManager?.StopQueueSound();
	}
}

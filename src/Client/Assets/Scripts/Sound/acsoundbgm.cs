/*
 * Plays one background track at a time through a single FMOD EventInstance. The track is chosen by
 * explicit name, by lobby screen type, or by in-game field type, and each choice is turned into an
 * "event:/AMB/..." path. Every overload checks that the sound manager is initialised, then stops
 * the held instance before creating a new one. The current lobby name, lobby type and field type
 * are tracked so that a dropped instance for the same choice can be created again. The field
 * overload clears the lobby type and the lobby-type overload clears the field type, so switching
 * between them always restarts the track. Volume, stop, pause and resume act only on the held
 * instance, and only while it is valid.
 */
using System;
using BlackSurvival.Model;
using FMOD.Studio;
using STOP_MODE = FMOD.Studio.STOP_MODE;

internal class AcSoundBgm : AcSoundBase {
    private string _currentLobbyBgm;
    private FieldType _currentFieldType;
    private AcE_LOBBY_BGM_TYPE _currentBgmType;
    /// <summary>
    /// A zero handle makes isValid false until the first successful play.
    /// </summary>
    private EventInstance _bgm = new EventInstance { handle = IntPtr.Zero };

    public AcSoundBgm(AcSoundManager soundManager, float volume) : base(soundManager, volume) {
        this._currentLobbyBgm = string.Empty;
        this._currentBgmType = AcE_LOBBY_BGM_TYPE.NONE;
    }

    public void SetBgmType(AcE_LOBBY_BGM_TYPE bgmType) {
        this._currentBgmType = bgmType;
    }

    /// <summary>
    /// Reports whether the handle is valid, the same test the PlayBgm overloads use to detect a
    /// dropped track.
    /// </summary>
    public bool IsPlayingBgm() {
        return this._bgm.isValid();
    }

    /// <summary>
    /// Replays the last name given to PlayBgm(string); it starts empty, so calling this first only
    /// logs an error.
    /// </summary>
    public void PlayBgm() {
        this.PlayBgm(this._currentLobbyBgm);
    }

    public void PlayBgm(string bgmName) {
        if (this.soundManager.IsInit() == false) {
            AcLogger.LogError("[AcSoundBgm.PlayBgm] soundManager Init Failed");
            return;
        }

        if (string.IsNullOrEmpty(bgmName) == true) {
            AcLogger.LogError("[AcSoundBgm.PlayBgm] bgmName is Null or Empty");
            return;
        }

        this.StopSound(this._bgm, STOP_MODE.IMMEDIATE);

        string bgmPath;
        // "Lobby_Bgm" and "Lobby" both resolve to event:/AMB/Lobby, and any other name is used as
        // the path segment as is, e.g. "Rank" gives event:/AMB/Rank.
        if ("Lobby_Bgm" == bgmName || "Lobby" == bgmName) {
            bgmPath = "Lobby";
        } else {
            bgmPath = bgmName;
        }

        // Covers a repeat request for the same lobby name whose instance is no longer valid: it is
        // created again and played without changing the tracked state.
        if (this._currentBgmType == AcE_LOBBY_BGM_TYPE.LOBBY &&
            this._currentLobbyBgm == bgmName && this._bgm.isValid() == false) {
            this._bgm = this.CreateInstance($"event:/AMB/{bgmPath}");
            this.PlaySound(this._bgm, false, 5.0f);
            return;
        }

        // The name is recorded before the validity check, so PlayBgm() retries it even if this
        // creation fails.
        this._currentBgmType = AcE_LOBBY_BGM_TYPE.LOBBY;
        this._currentLobbyBgm = bgmName;

        this._bgm = this.CreateInstance($"event:/AMB/{bgmPath}");
        if (this._bgm.isValid() == false)
            return;

        this.PlaySound(this._bgm, false, 5.0f);
    }

    public void PlayBgm(AcE_LOBBY_BGM_TYPE bgmType) {
        if (this.soundManager.IsInit() == false) {
            AcLogger.LogError("[AcSoundBgm.PlayBgm] soundManager Init Failed");
            return;
        }

        // The track restarts only when the type changes or the instance has been lost, so
        // repeating the same type leaves the playing track alone.
        if (this._currentBgmType != bgmType || this._bgm.isValid() == false) {
            // Clearing the field makes the next field request take the full path instead of the
            // recovery branch.
            this._currentFieldType = FieldType.NONE;

            this._currentBgmType = bgmType;
            this.StopSound(this._bgm, STOP_MODE.IMMEDIATE);

            this._bgm = this.GetLobbyBgm(bgmType);
            if (this._bgm.isValid() == false)
                return;

            this.PlaySound(this._bgm, false, 5.0f);
        }
    }

    public void PlayBgm(int fieldType) {
        if (this.soundManager.IsInit() == false) {
            AcLogger.LogError("[AcSoundBgm.PlayBgm] type is Null");
            return;
        }

        // Unlike the lobby-type overload, this one always stops and recreates the track, even for
        // the same field with a valid instance.
        this.StopSound(this._bgm, STOP_MODE.IMMEDIATE);
        FieldType type = AcEnum.ConvertInt<FieldType>(fieldType);

        //인게임에서 한번 들어갔던 지역으로 왔을 때 사운드가 끊어진 경우
        if (this._currentFieldType == type && this._bgm.isValid() == false) {
            this._bgm = this.GetIngameFieldBgm(type);
            this.PlaySound(this._bgm, false, 5.0f);
            return;
        }

        // Clearing the lobby type makes any later PlayBgm(bgmType) see a change and restart the
        // track.
        this._currentBgmType = AcE_LOBBY_BGM_TYPE.NONE;
        this._currentFieldType = type;

        this._bgm = this.GetIngameFieldBgm(type);
        if (this._bgm.isValid() == false)
            return;

        this.PlaySound(this._bgm, false, 5.0f);
    }

    /// <summary>
    /// Only the four listed types have an event; any other type, such as NONE, falls to
    /// CreateNullInstance, and callers stop when the result is not valid.
    /// </summary>
    private EventInstance GetLobbyBgm(AcE_LOBBY_BGM_TYPE bgmType) {
        switch (bgmType) {
            case AcE_LOBBY_BGM_TYPE.LOBBY:
                return this.CreateInstance("event:/AMB/Lobby");
            case AcE_LOBBY_BGM_TYPE.RANK:
                return this.CreateInstance("event:/AMB/Rank");
            case AcE_LOBBY_BGM_TYPE.GACHA:
                return this.CreateInstance("event:/AMB/Gacha");
            case AcE_LOBBY_BGM_TYPE.AVATAR:
                return this.CreateInstance("event:/AMB/Avatar");
            default:
                return this.CreateNullInstance();
        }
    }

    /// <summary>
    /// Several fields share one ambience event, e.g. HARBOR, SANDY_BEACH and LIGHTHOUSE all use
    /// AMB_SEA; unlisted fields get the null instance.
    /// </summary>
    private EventInstance GetIngameFieldBgm(FieldType fieldType) {
        switch (fieldType) {
            case FieldType.HARBOR:
            case FieldType.SANDY_BEACH:
            case FieldType.LIGHTHOUSE:
                return this.CreateInstance("event:/AMB/AMB_SEA");
            case FieldType.SLUM:
            case FieldType.VILLAGE_HALL:
            case FieldType.FIRE_STATION:
            case FieldType.ALLEY:
            case FieldType.UPTOWN:
                return this.CreateInstance("event:/AMB/AMB_Outside_2(town)");
            case FieldType.HOTEL:
            case FieldType.SCHOOL:
            case FieldType.ARCHER_CENTER:
            case FieldType.CEMETERY:
            case FieldType.HOSPITAL:
                return this.CreateInstance("event:/AMB/AMB_Outside_1");
            case FieldType.FACTORY:
            case FieldType.CHURCH:
            case FieldType.TUNNEL:
                return this.CreateInstance("event:/AMB/AMB_Inner");
            case FieldType.POND:
            case FieldType.TRAIL:
            case FieldType.FOREST:
            case FieldType.CLEAN_WELL:
            case FieldType.TEMPLE:
                return this.CreateInstance("event:/AMB/AMB_Forest");
            case FieldType.LABORATORY:
            case FieldType.POWCAMP:
                return this.CreateInstance("event:/AMB/AMB_Laboratory");
            case FieldType.STATION:
            case FieldType.BOULEVARD:
            case FieldType.AVENUE:
            case FieldType.CONVENTION_CENTER:
                return this.CreateInstance("event:/AMB/AMB_Boulevard");
            case FieldType.MILITARY_BASE:
            case FieldType.SPORTS_COMPLEX:
            case FieldType.POST_OFFICE:
                return this.CreateInstance("event:/AMB/AMB_Complex");
            case FieldType.MOUNTAIN:
            case FieldType.SEOUL_FOREST:
                return this.CreateInstance("event:/AMB/AMB_Forest_S");
            case FieldType.ISLAND:
            case FieldType.BRIDGE:
            case FieldType.LAKE:
                return this.CreateInstance("event:/AMB/AMB_Water");
            default:
                return this.CreateNullInstance();
        }
    }

    public override void SetVolume(float volume) {
        base.SetVolume(volume);

        // Applies the new volume to the track that is already playing as well as passing it to the
        // base.
        if (this._bgm.isValid()) {
            this._bgm.setVolume(volume);
        }
    }

    public override void StopAllSound() {
        base.StopAllSound();

        // Here the track is allowed to fade out, unlike the immediate stop used when switching
        // tracks.
        this.StopSound(this._bgm, STOP_MODE.ALLOWFADEOUT);
    }

    public override void ResumeAllSound() {
        if (this._bgm.isValid() == true) {
            bool isPaused = false;
            // The instance is unpaused only when FMOD reports it as paused; a failed query leaves
            // it unchanged.
            if (FMOD.RESULT.OK == this._bgm.getPaused(out isPaused) && isPaused == true) {
                this._bgm.setPaused(false);
            }
        }
    }

    public override void PauseAllSound() {
        if (this._bgm.isValid() == true) {
            this._bgm.setPaused(true);
        }
    }
}

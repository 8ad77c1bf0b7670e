/*
 * Tracks timed field status effects on a millisecond play clock fed by OnUpdateServerTime.
 * AddEffect creates or refreshes one status for each status-effect id of a skill and stores its
 * absolute end time. TimeUpdate advances every status, and a status ends itself once the clock
 * passes its end. ChangeField plays the statuses for the watched field and force-stops the others
 * that have not ended. Nothing is ever removed from the list, and GetActiveFieldEffectList filters
 * out ended entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpectatorFieldEffect : MonoBehaviour
{
	public class SpectatorFieldEffectStatus
	{
		private FieldSkillEffect.EffObject _obj;

		private bool _isPlaying;

		private bool _isEnd;

		/// <summary>
		/// Absolute end time on the play clock in milliseconds, not a remaining span.
		/// </summary>
		private double _leftTime;

		private int _fieldType;

		private int _id;

		private int _skillId;

		private float _maxTime;

		private double _totalTime;

		/// <summary>
		/// -1 means no pending timer; _UpdateTimer fires only while it is positive.
		/// </summary>
		private double _timer = -1.0;

		private Action _timerValue;

		public int p_skillId => _skillId;

		public int p_id => _id;

		public int p_fieldType => _fieldType;

		public bool p_isEnd => _isEnd;

		public float p_maxTime => _maxTime;

		public SpectatorFieldEffectStatus(GameObject go, int fieldType, int id, float maxTime, double time, int skillId)
		{
			_obj = new FieldSkillEffect.EffObject(go, id);
			_id = id;
			_skillId = skillId;
			_maxTime = maxTime;
			SetData(fieldType, time);
		}

		public void SetData(int fieldType, double time)
		{
			_fieldType = fieldType;
			_leftTime = time;
			_isPlaying = false;
			_isEnd = false;
		}

		public void Play()
		{
			// Playback waits 0.2 s on the internal timer; calling again before it fires just sets
			// the timer again.
			if (!_isEnd && !_isPlaying && _obj != null)
			{
				_SetTimer(delegate
				{
					_isPlaying = true;
					_obj.Play();
				}, 0.2f);
			}
		}

		public void ForceStop()
		{
			_timer = -1.0;
			_timerValue = null;
			if (_obj != null)
			{
				_isPlaying = false;
				_obj.ForceStop();
			}
		}

		public void Stop()
		{
			if (_isPlaying && _obj != null)
			{
				_isPlaying = false;
				_obj.Stop();
			}
		}

		public void Update(double totalTime)
		{
			_totalTime = totalTime;
			_UpdateTimer();
			// If the effect is visible, it gets a soft Stop, is removed from the player UI, and is
			// force-stopped 1.5 s later; otherwise it is force-stopped at once.
			if (!_isEnd && _totalTime >= _leftTime)
			{
				_isEnd = true;
				if (_obj.GetActiveEffect())
				{
					Stop();
					Ingame_Panel<SpectatorDetailPanel>.inst.playerUI.RemoveFieldSkill(_id);
					_SetTimer(delegate
					{
						ForceStop();
					}, 1.5f);
				}
				else
				{
					ForceStop();
				}
			}
		}

		/// <summary>
		/// e.g. moving from field 2 to field 5 plays effects on 5 and force-stops unended ones on
		/// 2.
		/// </summary>
		public void Excute(int fieldType)
		{
			if (fieldType == _fieldType)
			{
				Play();
			}
			else if (!_isEnd)
			{
				ForceStop();
			}
		}

		private void _SetTimer(Action callback, float second)
		{
			// Same millisecond units as _totalTime, e.g. 0.2 s at 10000 gives 10200.
			_timer = _totalTime + 1000f * second;
			_timerValue = callback;
		}

		private void _UpdateTimer()
		{
			if (_timer > 0.0 && _totalTime >= _timer)
			{
				_timerValue?.Invoke();
				_timer = -1.0;
				_timerValue = null;
			}
		}

		public float GetRemainTime()
		{
			if (_isEnd)
			{
				return 0f;
			}
			// Milliseconds to seconds, e.g. an end of 70000 at 64500 gives 5.5.
			return (float)(_leftTime - _totalTime) * 0.001f;
		}
	}

	private double _totalPlayTime;

	private List<SpectatorFieldEffectStatus> _effectList = new List<SpectatorFieldEffectStatus>();

	public void ChangeField(int type)
	{
		_effectList.ForEach(delegate(SpectatorFieldEffectStatus ef)
		{
			ef.Excute(type);
		});
	}

	public void TimeUpdate(double totalTime)
	{
		_totalPlayTime = totalTime;
		if (_effectList.Count > 0)
		{
			_effectList.ForEach(delegate(SpectatorFieldEffectStatus ef)
			{
				ef.Update(_totalPlayTime);
			});
		}
	}

	private void OnEnable()
	{
		// With the effect option off, nothing is subscribed, and AddEffect also does nothing.
		if (AcSingleton<AcUserConfig>.Instance.GetIngameEffectOption())
		{
			Spectator.inst.eventManager.OnUpdateServerTime += TimeUpdate;
			Spectator.inst.eventManager.OnFieldUpdate += ChangeField;
			ChangeField(Spectator.inst.context.current.currentFieldType);
		}
	}

	private void OnDisable()
	{
		if (Spectator.inst != null)
		{
			Spectator.inst.eventManager.OnUpdateServerTime -= TimeUpdate;
			Spectator.inst.eventManager.OnFieldUpdate -= ChangeField;
		}
		if (_effectList.Count > 0)
		{
			_effectList.ForEach(delegate(SpectatorFieldEffectStatus ef)
			{
				ef.ForceStop();
			});
		}
	}

	private void OnDestroy()
	{
		AcSingleton<AcUserConfig>.Instance.GetIngameEffectOption();
	}

	public void AddEffect(int fieldType, int id, float time)
	{
		if (AcSingleton<AcUserConfig>.Instance.GetIngameEffectOption())
		{
			// Entries are keyed by status id, so a later skill with the same status only
			// overwrites the field and end time; the stored skill id and max time stay.
			GameDB.skill.Find(id).statusEffects.ForEach(delegate(int s)
			{
				SpectatorFieldEffectStatus spectatorFieldEffectStatus = _effectList.Find((SpectatorFieldEffectStatus x) => x.p_id == s);
				// e.g. 64000 + 6 * 1000 = 70000.
				double num = _totalPlayTime + time * 1000f;
				if (spectatorFieldEffectStatus == null)
				{
					_effectList.Add(new SpectatorFieldEffectStatus(base.gameObject, fieldType, s, time, num, id));
				}
				else
				{
					spectatorFieldEffectStatus.SetData(fieldType, num);
				}
			});
			// In other views the effect is only recorded, not played, until a later ChangeField.
			if (Spectator.inst.SceneType == SpectatorSceneType.DetailView)
			{
				ChangeField(Spectator.inst.context.current.currentFieldType);
			}
		}
	}

	public List<SpectatorFieldEffectStatus> GetActiveFieldEffectList(int fieldType)
	{
		List<SpectatorFieldEffectStatus> outList = new List<SpectatorFieldEffectStatus>();
		_effectList.ForEach(delegate(SpectatorFieldEffectStatus ef)
		{
			if (ef.p_fieldType == fieldType && !ef.p_isEnd)
			{
				outList.Add(ef);
			}
		});
		return outList;
	}
}

/*
 * Forwards damage display and clearing to the assigned DamageMark, passing the callback through.
 */
using System;
using UnityEngine;

public class PlayerActionUI : MonoBehaviour
{
	public DamageMark damageMark;
	public virtual void Reset()
	{
		damageMark.Clear();
	}

	public void SetDamage(int damage, bool isGuard, bool critical, Action callback)
	{
		damageMark.SetDamage(damage, isGuard, critical, callback);
	}
}

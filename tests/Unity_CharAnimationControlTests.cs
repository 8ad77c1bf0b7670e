using UnityEngine;
using Xunit;

// Every test drives the one engine loop and its clock: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Unity_CharAnimationControlTests
{
	[Fact]
	public void HitFlagDropsAfterItsWaitOnTheClockAndStopsWithTheObject()
	{
		EngineLoop.Reset();
		GameObject character = new GameObject("Character");
		Animator animator = new GameObject("Char_Anim", typeof(Animator)).GetComponent<Animator>();
		animator.transform.SetParent(character.transform);
		CharAnimationControl control = character.AddComponent<CharAnimationControl>();
		control.Initialize();

		control.SetHit();
		Assert.True(animator.GetBool("Hit"));
		EngineLoop.RunFor(0.05f);
		Assert.True(animator.GetBool("Hit"));
		EngineLoop.RunFor(0.05f);
		Assert.False(animator.GetBool("Hit"));
		Assert.Equal(0.1f, Time.time, 3);

		control.SetHit();
		character.SetActive(false);
		EngineLoop.RunFor(0.2f);
		Assert.True(animator.GetBool("Hit"));
	}
}

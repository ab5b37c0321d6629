/*
 * Exercises scene behaviours through the SceneTest base: each test starts the scene, drives it
 * with text commands passed to Run (waits, taps, clicks, sends) or with single engine frames, then
 * checks objects found by their name paths. Timed effects are checked by waiting until just before
 * the expected moment and then just after it.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneHelperTests : SceneTest
{
	[Fact]
	public void DestroyAfterTimeRemovesTheObjectAfterItsTime()
	{
		Start();
		// The object must still exist at 1.9 seconds and be gone by 2.1.
		Run("wait 1.9");
		Assert.NotNull(GameObject.Find("Flash"));
		Run("wait 0.2");
		Assert.Null(GameObject.Find("Flash"));
	}

	[Fact]
	public void ParticlesStopAfterTheirTime()
	{
		Start();
		Run("wait 4.9");
		Assert.True(Get<ParticleSystem>("Snow").isPlaying);
		Run("wait 0.2");
		Assert.False(Get<ParticleSystem>("Snow").isPlaying);
	}

	[Fact]
	public void HoveringGoesToTheTopAndBackAgainAndAgain()
	{
		Start();
		Run("send Balloon StartHovering");
		Transform balloon = At("Decor/Balloon").transform;
		foreach (float y in new[] { 300f, 250f, 300f }) {
			// The 600-frame cap ends the loop if a target height is never reached, and the exact
			// equality check then fails instead of hanging.
			for (int frame = 0; frame < 600 && balloon.localPosition.y != y; frame++) {
				EngineLoop.RunFrame();
			}
			Assert.Equal(new Vector3(150f, y, 0f), balloon.localPosition);
		}
	}

	[Fact]
	public void ATapPlaysEveryListedBoneAnimation()
	{
		Start();
		Assert.DoesNotContain("bone animation", Log);
		Run("tap");
		// Count matches whole log lines, so a second play of the animation would fail this check.
		Assert.Equal(1, Count("[Log] Mascot plays bone animation Wave"));
	}

	[Fact]
	public void PropertyAnimationSetsFieldsAndAlphaFromTheClipsTime()
	{
		Start();
		Run("wait 0.9");
		Assert.InRange(Get<UISprite>("Glow/GlowSprite").alpha, 0.85f, 0.95f);

		UITable table = null;
		Spawn<Animation>(animation => {
			animation.AddClip("Grow", 1f);
			GameObject child = new GameObject("Child");
			child.transform.parent = animation.transform;
			GameObject grandChild = new GameObject("Grand");
			grandChild.transform.parent = child.transform;
			table = grandChild.AddComponent<UITable>();
			// Spawn runs this set-up while the object is inactive, so the animation is fully
			// configured before it wakes.
			ScriptPropertyAnimation property = animation.gameObject.AddComponent<ScriptPropertyAnimation>();
			property.animationName = "Grow";
			property.AddPropertyAnimation(typeof(UITable), new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 100f)), "cellHeight", "Child/Grand");
			property.AddPropertyAnimation(typeof(UITable), new AnimationCurve(new Keyframe(0f, 7f)), "cellHeight", "Child/Missing");
		});
		Run("wait 0.5");
		// Half of the one-second clip on a 0 to 100 curve gives about 50, even with the second
		// entry pointing at a missing path.
		Assert.InRange(table.cellHeight, 45f, 55f);
	}

	[Fact]
	public void HintsStartHiddenAndTheirButtonTogglesThem()
	{
		Start();
		Assert.False(At("UI Root/HintsPopup").activeSelf);
		Run("click HintsButton");
		Assert.True(At("UI Root/HintsPopup").activeSelf);
		Run("click HintsButton");
		Assert.False(At("UI Root/HintsPopup").activeSelf);

		Run("click HintsButton");
		// Deactivating the bottom bar must also hide the popup opened by the third click.
		At("UI Root/BottomBar").SetActive(false);
		Assert.False(At("UI Root/HintsPopup").activeSelf);
	}

	[Fact]
	public void AnAlreadyCompletedLevelClearsTheMarksMaterial()
	{
		Start();
		Assert.Equal(Color.white, Get<UISprite>("Decor/CompletedMark").material.color);

		// Reads the private static delegate and invokes it directly, as if the completion event
		// had been raised.
		FieldInfo raised = typeof(LevelTransition).GetField("levelAlreadyCompleted", BindingFlags.NonPublic | BindingFlags.Static);
		((Action)raised.GetValue(null))();
		Assert.Equal(Color.clear, Get<UISprite>("Decor/CompletedMark").material.color);
	}
}

/*
 * Checks each tool step of the game in two ways: some facts play a whole job through Program and
 * inspect the final scene, others build one step with Scene and drive presses, enters, stays,
 * exits and waits through Player to pin down one rule. Results are read from tool fields,
 * colliders, tween and UITexture state, the GameManager counters, the SoundManager sources and the
 * shine particle count. Player.Press comes before the Enter and Stay calls that are meant to act,
 * and Player.Wait moves time forward so timed effects can finish.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the managers' Instance and the engine, run one at a time.
public class StepTests
{
	/// <summary>
	/// xUnit makes a new StepTests for each fact, so Scene.Managers runs before every test. The
	/// counters and sounds asserted later are read through the managers' Instance.
	/// </summary>
	public StepTests ()
	{
		Scene.Managers();
	}

	/// <summary>
	/// Uses xUnit's precision overload, which rounds both sides to three decimals, so -0.2501
	/// passes for -0.25. Z is not checked.
	/// </summary>
	static void AssertAt (float x, float y, GameObject go)
	{
		Assert.Equal(x, go.transform.position.x, 3);
		Assert.Equal(y, go.transform.position.y, 3);
	}

	/// <summary>
	/// Reads the live particle count at the moment of the assert, so it is true only while shine
	/// particles still exist.
	/// </summary>
	static bool Shining ()
	{
		return EmitShineParticles.Instance.shine.particleCount > 0;
	}

	// The jobs, played as the example plays them.

	[Fact]
	public void ShowerWashesOffTheDirtAndUnlocksTheSprayBottle ()
	{
		Shower1 shower = Program.PlayShower1().shower;
		// The first drop must end fully shown and the second almost gone. The 0.99 and 0.01 bounds
		// leave room for tweens that stop just short of their ends.
		Assert.True(shower.waterDrops[0].alpha > 0.99f && shower.waterDrops[1].alpha < 0.01f);
		Assert.True(shower.nextItem[0].GetComponent<BoxCollider>().enabled);
		Assert.Equal(Color.white, shower.nextItem[1].GetComponent<UITexture>().color);
		Assert.Equal(Color.gray, shower.GetComponent<UITexture>().color);
		// The in-game loop must be stopped once the job is done.
		Assert.False(SoundManager.Instance.inGameLoop.isPlaying);
		Assert.True(Shining());
	}

	[Fact]
	public void SprayBottleSoaksTheCottonBallAndHandsOverToIt ()
	{
		SprayBottle bottle = Program.PlaySprayBottle();
		AssertAt(-0.25f, -0.3f, bottle.gameObject);
		// The bottle must lose both its collider and its drag so it can't be picked up again,
		// while its ToolController stays enabled.
		Assert.False(bottle.GetComponent<BoxCollider>().enabled || bottle.GetComponent<UIDragObject>().enabled);
		Assert.True(bottle.GetComponent<ToolController>().enabled);
		Assert.True(bottle.cottonBall.GetComponent<BoxCollider>().enabled && bottle.cottonBall.GetComponent<UIDragObject>().enabled);
		// (0.7, 0.85, 1, 1) is the light blue tint the soaked cotton ball must carry.
		Assert.Equal(new Color(0.7f, 0.85f, 1f, 1f), bottle.cottonBall.color);
		Assert.True(bottle.gesture2.activeSelf && Shining());
		Assert.False(SoundManager.Instance.inGameLoop.isPlaying);
	}

	[Fact]
	public void PimplePopperPopsFourPimplesAndUnlocksTheCream ()
	{
		PimplePopper popper = Program.PlayPimplePopper().popper;
		// Exactly four pops are expected. With three, OnlyTheFourthPimpleFinishes shows the popper
		// stays white.
		Assert.Equal(4, GameManager.Instance.pimpleCounter);
		Assert.True(popper.cream[1].GetComponent<BoxCollider>().enabled && popper.cream[0].GetComponent<TweenScale>().enabled);
		Assert.Equal(Color.gray, popper.GetComponent<UITexture>().color);
		// Checks the name of the clip on the effects source, that is, the last effect assigned to
		// it.
		Assert.Equal("Pimple", SoundManager.Instance.effects.clip.name);
		Assert.True(popper.gesture2.activeSelf && Shining());
	}

	[Fact]
	public void SuctionToolDrainsFourPusAndUnlocksTheLaser ()
	{
		var step = Program.PlaySuctionTool();
		Assert.All(step.pus, pus => Assert.False(pus.activeSelf));
		Assert.False(step.suction.GetComponent<BoxCollider>().enabled);
		Assert.Equal(Color.gray, step.suction.suctionPump.GetComponent<UITexture>().color);
		Assert.Equal(Color.white, step.suction.laser.color);
		Assert.True(step.suction.laser.GetComponent<BoxCollider>().enabled && Shining());
	}

	[Fact]
	public void LaserFadesTheBlackheadAndGoesHome ()
	{
		Laser laser = Program.PlayLaser().laser;
		Assert.True(laser.container2.activeSelf && laser.expressions[0].activeSelf);
		Assert.False(laser.particals.activeSelf || laser.GetComponent<UITexture>().enabled);
		Assert.Equal(Color.gray, laser.laserParent.GetComponent<UITexture>().color);
		// (-3, -2) is the spot the laser parent must end on after the job.
		AssertAt(-3f, -2f, laser.laserParent);
		Assert.False(SoundManager.Instance.inGameLoop.isPlaying);
	}

	[Fact]
	public void GermLightKillsSevenGermsAndUnlocksTheShower ()
	{
		GermsLight light = Program.PlayGermsLight().light;
		Assert.Equal(Color.white, light.showerTex.color);
		Assert.True(light.shower.GetComponent<BoxCollider>().enabled && light.showerGesture.activeSelf);
		Assert.All(light.blast, blast => Assert.False(blast.activeSelf));
		Assert.False(light.lightParent.GetComponent<BoxCollider>().enabled);
		Assert.True(Shining());
	}

	[Fact]
	public void MaskBrushPaintsTheMaskAndUnlocksTheShower ()
	{
		MaskBrush brush = Program.PlayMaskBrush().brush;
		Assert.True(brush.waterDrops[0].alpha > 0.99f);
		Assert.Equal(Color.gray, brush.creamBox.color);
		Assert.True(brush.nextItem[0].GetComponent<BoxCollider>().enabled && brush.towelGesture.activeSelf);
		Assert.False(SoundManager.Instance.inGameLoop.isPlaying);
	}

	[Fact]
	public void ShowerRinsesTheMaskAndBringsTheFruit ()
	{
		Shower2 shower = Program.PlayShower2().shower;
		Assert.True(shower.waterDrops[1].alpha < 0.01f);
		AssertAt(0f, -3f, shower.nextItem[0]);
		Assert.True(shower.nextItem[1].activeSelf && Shining());
	}

	[Fact]
	public void FruitsOnBothEyesFinishTheLastStep ()
	{
		EyeFruit[] fruits = Program.PlayEyeFruit().fruits;
		// Both eyes count once each, so the counter must be exactly 2.
		Assert.Equal(2, GameManager.Instance.fruitsCounter);
		Assert.True(fruits[0].GetComponent<Rigidbody>().useGravity && fruits[1].GetComponent<Rigidbody>().useGravity);
		Assert.Equal(Color.gray, fruits[2].GetComponent<UITexture>().color);
		Assert.False(fruits[0].gameObject.activeSelf || fruits[1].gameObject.activeSelf);
		Assert.True(fruits[0].nextButton.activeSelf && Shining());
	}

	// The rules the jobs rest on.

	[Fact]
	public void ShowerOverTheDirtWithoutAPressWashesNothing ()
	{
		// Without Player.Press, 4.2 s over the dirt leaves the first drop at alpha 0 and the next
		// item locked, so the press is a precondition for washing.
		var step = Scene.Shower1Step();
		Player.Enter(step.shower, step.dirt);
		Player.Stay(step.shower, step.dirt, 4.2f);
		Assert.Equal(0f, step.shower.waterDrops[0].alpha);
		Assert.False(step.shower.nextItem[0].GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void LeavingABlackheadEarlyKeepsItsPartialAlphaUntilTheLaserComesBack ()
	{
		var step = Scene.LaserStep();
		Player.Press(step.laser.laserParent);
		Player.Enter(step.laser, step.blackhead);
		Player.Stay(step.laser, step.blackhead, 1f);
		Player.Exit(step.laser, step.blackhead);
		Player.Wait(2f);
		// One second of contact fades the blackhead to 0.5. The 2 s spent away must not change
		// that, so fading progress is kept rather than reset.
		Assert.Equal(0.5f, step.blackhead.GetComponent<UITexture>().alpha, 2);
		Assert.True(step.blackhead.activeSelf && step.laser.expressions[1].activeSelf);

		Player.Enter(step.laser, step.blackhead);
		// Starting again from 0.5, another 1.2 s is enough to hide the blackhead.
		Player.Stay(step.laser, step.blackhead, 1.2f);
		Assert.False(step.blackhead.activeSelf);
	}

	[Fact]
	public void LeavingAGermBeforeTwoSecondsSparesIt ()
	{
		var step = Scene.GermsLightStep();
		Player.Press(step.light.lightParent);
		Player.Enter(step.light, step.germs[0]);
		// Leaving after 1.5 s inside keeps the germ at full scale with its collider on, so the
		// germ must not be killed.
		Player.Wait(1.5f);
		Player.Exit(step.light, step.germs[0]);
		Player.Wait(2f);
		Assert.Equal(1f, step.germs[0].transform.localScale.x);
		Assert.True(step.germs[0].GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void OnlyTheLatestOfTwoOverlappedGermsSpinsAndShrinksTwoSecondsAfterItsEntry ()
	{
		var step = Scene.GermsLightStep();
		Player.Press(step.light.lightParent);
		Player.Enter(step.light, step.germs[0]);
		Player.Wait(0.5f);
		Player.Enter(step.light, step.germs[1]);
		// Once the second germ enters, the first must not be spinning.
		Assert.False(step.germs[0].GetComponent<TweenRotation>().enabled);
		Player.Wait(1.6f);
		// The second germ was entered 1.6 s ago, so it must still be alive.
		Assert.True(step.germs[1].GetComponent<BoxCollider>().enabled);
		Player.Exit(step.light, step.germs[0]);
		Player.Wait(1f);
		// 2.6 s after its entry the second germ is dead, even though the first was exited in
		// between. The first keeps scale 1.
		Assert.False(step.germs[1].GetComponent<BoxCollider>().enabled);
		Assert.Equal(1f, step.germs[0].transform.localScale.x);
	}

	[Fact]
	public void AGermNamedOtherThanOneToSevenShowsNoBlastButStillCounts ()
	{
		var step = Scene.GermsLightStep();
		// Renaming germs[0] makes the blast check expect no active blast for it, while every other
		// germ must show one.
		step.germs[0].name = "Big";
		Player.Press(step.light.lightParent);
		foreach(GameObject germ in step.germs)
		{
			Player.Enter(step.light, germ);
			// Each germ gets 2.6 s, enough for the two-second kill plus its effects.
			Player.Wait(2.6f);
			Assert.Equal(germ != step.germs[0], step.light.blast.Any(blast => blast.activeSelf));
			// The kill sound plays beside the light's loop, not instead of it.
			Assert.True(SoundManager.Instance.inGameLoop.isPlaying);
			Assert.Equal("GermKilling", SoundManager.Instance.effects.clip.name);
		}
		// The loop's asserts don't cover the shower unlock. 1.1 s after the last kill it must turn
		// white.
		Player.Wait(1.1f);
		Assert.Equal(Color.white, step.light.showerTex.color);
	}

	[Fact]
	public void SuctionToolFreesItselfForTheNextPusUntilTheFourth ()
	{
		var step = Scene.SuctionToolStep();
		// Uses pus[0] with no delay. At 1.5 s the tool is still busy, and by 3.1 s its collider
		// and drag are back with the pump tween reset to 0.
		Player.Use(step.suction.gameObject, step.suction, step.pus[0], 0f);
		Player.Wait(1.5f);
		Assert.False(step.suction.GetComponent<BoxCollider>().enabled);
		Player.Wait(1.6f);
		Assert.True(step.suction.GetComponent<BoxCollider>().enabled && step.suction.GetComponent<UIDragObject>().enabled);
		Assert.Equal(0f, step.suction.suctionPump.tweenFactor);
		// Only one of the four pus has been drained, so the laser stays locked.
		Assert.False(step.suction.laser.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void OnlyTheFourthPimpleFinishes ()
	{
		var step = Scene.PimplePopperStep();
		Player.Press(step.popper.gameObject);
		// One press, then three enters.
		for(int i = 0; i < 3; i++)
			Player.Enter(step.popper, step.pimples[i]);
		Assert.Equal(3, GameManager.Instance.pimpleCounter);
		Assert.Equal(Color.white, step.popper.GetComponent<UITexture>().color);
		Assert.False(step.popper.cream[1].GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void OneEyeIsNotYetDoneAndCharacterOnePlacesFruitWithItsOffset ()
	{
		// The index is set before the step is built and before any fruit is placed.
		GameManager.Instance.characterSelectionIndex = 1;
		var step = Scene.EyeFruitStep();
		Player.Use(step.fruits[0].gameObject, step.fruits[0], step.leftEye, 0f);
		Player.Wait(4f);
		// With character 1 the left fruit lands at (-0.48, 0.55). Compare (-0.5, 0.5) in the last
		// fact, where the index is not set here.
		AssertAt(-0.48f, 0.55f, step.fruits[0].gameObject);
		// One eye hides that eye but shows no next button. fruits[2] stays white until the second
		// eye is done.
		Assert.False(step.leftEye.activeSelf || step.fruits[0].nextButton.activeSelf);
		Assert.Equal(Color.white, step.fruits[2].GetComponent<UITexture>().color);

		Player.Use(step.fruits[1].gameObject, step.fruits[1], step.rightEye, 0f);
		Player.Wait(0.6f);
		AssertAt(0.5f, 0.52f, step.fruits[1].gameObject);
		Assert.Equal(Color.gray, step.fruits[2].GetComponent<UITexture>().color);
	}

	[Fact]
	public void AToolLetGoEarlyGoesHomeAndAFruitPlacedOnAnEyeStays ()
	{
		SprayBottle bottle = Scene.SprayBottleStep();
		Player.Press(bottle.gameObject);
		// The bottle is moved to (-1, 0, 0) and released there without entering any target.
		bottle.transform.position = new Vector3(-1f, 0f, 0f);
		Player.Release();
		Player.Wait(0.6f);
		// 0.6 s after the release it must be back home at (-3, 1).
		AssertAt(-3f, 1f, bottle.gameObject);

		// The fruit step is built in the same test, after the bottle check.
		var step = Scene.EyeFruitStep();
		Player.Use(step.fruits[0].gameObject, step.fruits[0], step.leftEye, 0f);
		Player.Wait(0.6f);
		AssertAt(-0.5f, 0.5f, step.fruits[0].gameObject);
	}
}

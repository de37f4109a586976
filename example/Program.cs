/*
 * Drives the nine tool steps in the order Main calls them, using Player's presses, trigger
 * messages and frame waits, then prints tool state, sounds and particles read back from the scene.
 * Scene.Managers clears the frame loop once and makes the shared managers. Each Play method then
 * asks Scene for its step, whose objects join the same scene, so frames run for a later step keep
 * updating every earlier step's objects too. Waits are counted in 0.02 s frames, so 0.6 s is 30
 * frames. Each Play method returns its step's objects, which Main discards.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the nine tool steps as a player would, in the game's order, and prints what the scripts computed.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		// Must come first: it resets the object list and frame count, and Sounds reads the
		// SoundManager and EmitShineParticles instances whose Awake runs here.
		Scene.Managers();
		PlayShower1();
		PlaySprayBottle();
		PlayPimplePopper();
		PlaySuctionTool();
		PlayLaser();
		PlayGermsLight();
		PlayMaskBrush();
		PlayShower2();
		PlayEyeFruit();
	}

	public static (Shower1 shower, GameObject dirt) PlayShower1 ()
	{
		var step = Scene.Shower1Step();
		Player.Press(step.shower.gameObject);
		Player.Enter(step.shower, step.dirt);
		// Stay alternates one OnTriggerStay with one frame: 2 s is 100 frames, and 2.2 s below is
		// 110 more, so the shower is held for 4.2 s in all before the release.
		Player.Stay(step.shower, step.dirt, 2f);
		Print("Shower1", $"washing: water alpha {step.shower.waterDrops[0].alpha:F3}, " + Shown(step.shower.expressions[1]) + ", " + Sounds());
		Player.Stay(step.shower, step.dirt, 2.2f);
		Player.Release();
		Player.Wait(0.6f);
		Print("Shower1", $"water alpha {step.shower.waterDrops[0].alpha:F3}, dirt alpha {step.shower.waterDrops[1].alpha:F3}",
			$"shower {step.shower.GetComponent<UITexture>().color} at {step.shower.transform.position}",
			$"unlocked {step.shower.nextItem[0].name}: collider {step.shower.nextItem[0].GetComponent<BoxCollider>().enabled}, icon {step.shower.nextItem[1].GetComponent<UITexture>().color}",
			Shown(step.shower.towelGesture), Sounds());
		return step;
	}

	public static SprayBottle PlaySprayBottle ()
	{
		SprayBottle bottle = Scene.SprayBottleStep();
		Player.Press(bottle.gameObject);
		// The bottle is moved by hand with no Enter, so no trigger reaches the cotton ball. On
		// Release, ToolController's OnPress(false) tweens the bottle home over 0.5 s (25 frames),
		// which the 30-frame wait covers.
		bottle.transform.position = new Vector3(-1.5f, 0.5f, 0f);
		Player.Release();
		Player.Wait(0.6f);
		Print("SprayBottle", $"let go early, back at {bottle.transform.position}");

		// With 0 seconds, Stay runs no frames, so Use is press, move onto the cotton ball, one
		// OnTriggerEnter and release, all in the same instant; the waits that follow give the
		// scripts their frames.
		Player.Use(bottle.gameObject, bottle, bottle.cottonBall.gameObject, 0f);
		Player.Wait(1f);
		Print("SprayBottle", $"spraying at {bottle.transform.position}, tilted {bottle.transform.eulerAngles}, " + Sounds());
		Player.Wait(3.6f);
		Print("SprayBottle", $"bottle {bottle.GetComponent<UITexture>().color}, tilted {bottle.transform.eulerAngles}, collider {bottle.GetComponent<BoxCollider>().enabled}",
			$"cotton ball {bottle.cottonBall.color}, draggable {bottle.cottonBall.GetComponent<UIDragObject>().enabled}",
			Shown(bottle.gesture2), Sounds());
		return bottle;
	}

	public static (PimplePopper popper, GameObject[] pimples) PlayPimplePopper ()
	{
		var step = Scene.PimplePopperStep();
		Player.Press(step.popper.gameObject);
		// One press serves all four pimples: each Enter moves the held popper onto the next
		// pimple, with 10 frames between them. A pimple that is already inactive gets no trigger,
		// because Player.Trigger checks both ends.
		foreach(GameObject pimple in step.pimples)
		{
			Player.Enter(step.popper, pimple);
			Player.Wait(0.2f);
		}
		Player.Release();
		Player.Wait(0.8f);
		Print("PimplePopper", $"pimple counter {GameManager.Instance.pimpleCounter}, pimples left {step.pimples.Count(pimple => pimple.activeSelf)}",
			$"popper {step.popper.GetComponent<UITexture>().color} at {step.popper.transform.position}",
			$"unlocked {step.popper.cream[1].name}: collider {step.popper.cream[1].GetComponent<BoxCollider>().enabled}, {step.popper.cream[0].name} pulse {step.popper.cream[0].GetComponent<TweenScale>().enabled}",
			Shown(step.popper.gesture2), Sounds());
		return step;
	}

	public static (SuctionTool suction, GameObject[] pus) PlaySuctionTool ()
	{
		var step = Scene.SuctionToolStep();
		foreach(GameObject pus in step.pus)
		{
			// Each pus gets its own press, enter and release, then 155 frames (3.1 s) before its
			// line is printed.
			Player.Use(step.suction.gameObject, step.suction, pus, 0f);
			Player.Wait(3.1f);
			Print("SuctionTool", $"{pus.name} alpha {pus.GetComponent<UITexture>().alpha:F2}, shown {pus.activeSelf}; tool at {step.suction.transform.position}, collider {step.suction.GetComponent<BoxCollider>().enabled}");
		}
		Print("SuctionTool", $"tool {step.suction.GetComponent<UITexture>().color}, pump at {step.suction.suctionPump.transform.position}",
			$"unlocked {step.suction.laser.name}: {step.suction.laser.color}, collider {step.suction.laser.GetComponent<BoxCollider>().enabled}",
			Shown(step.suction.gesture2), Sounds());
		return step;
	}

	public static (Laser laser, GameObject blackhead) PlayLaser ()
	{
		var step = Scene.LaserStep();
		Player.Press(step.laser.laserParent);
		Player.Enter(step.laser, step.blackhead);
		Player.Stay(step.laser, step.blackhead, 1f);
		Print("Laser", $"blackhead alpha {step.blackhead.GetComponent<UITexture>().alpha:F2}, " + Shown(step.laser.particals) + ", " + Sounds());
		Player.Stay(step.laser, step.blackhead, 1.2f);
		Player.Release();
		Player.Wait(1.5f);
		Print("Laser", $"blackhead shown {step.blackhead.activeSelf}, laser {step.laser.laserParent.GetComponent<UITexture>().color} at {step.laser.laserParent.transform.position}",
			$"{step.laser.container1.name} at {step.laser.container1.transform.position}, " + Shown(step.laser.container2), Sounds());
		return step;
	}

	public static (GermsLight light, GameObject[] germs) PlayGermsLight ()
	{
		var step = Scene.GermsLightStep();
		Player.Press(step.light.lightParent);
		foreach(GameObject germ in step.germs)
		{
			Player.Enter(step.light, germ);
			Player.Wait(2.6f);
			// It can be that no blast is active, so FirstOrDefault may give null, which Shown
			// prints as nothing shown.
			Print("GermsLight", $"germ {germ.name} scale {germ.transform.localScale}, " + Shown(step.light.blast.FirstOrDefault(blast => blast.activeSelf)) + ", " + Sounds());
		}
		Player.Wait(1.1f);
		Player.Release();
		Player.Wait(0.7f);
		Print("GermsLight", $"light {step.light.lightParent.GetComponent<UITexture>().color} at {step.light.lightParent.transform.position}",
			$"unlocked {step.light.shower.name}: {step.light.showerTex.color}, collider {step.light.shower.GetComponent<BoxCollider>().enabled}",
			Shown(step.light.showerGesture), Sounds());
		return step;
	}

	public static (MaskBrush brush, GameObject mask) PlayMaskBrush ()
	{
		var step = Scene.MaskBrushStep();
		Player.Use(step.brush.gameObject, step.brush, step.mask, 4.2f);
		Player.Wait(0.6f);
		Print("MaskBrush", $"mask alpha {step.brush.waterDrops[0].alpha:F3}, brush {step.brush.GetComponent<UITexture>().color} at {step.brush.transform.position}, cream box {step.brush.creamBox.color}",
			$"unlocked {step.brush.nextItem[0].name}: collider {step.brush.nextItem[0].GetComponent<BoxCollider>().enabled}",
			Shown(step.brush.towelGesture), Sounds());
		return step;
	}

	public static (Shower2 shower, GameObject mask) PlayShower2 ()
	{
		var step = Scene.Shower2Step();
		Player.Use(step.shower.gameObject, step.shower, step.mask, 4.2f);
		Player.Wait(1f);
		Print("Shower2", $"water alpha {step.shower.waterDrops[0].alpha:F3}, mask alpha {step.shower.waterDrops[1].alpha:F3}, shower at {step.shower.transform.position}",
			$"{step.shower.nextItem[0].name} at {step.shower.nextItem[0].transform.position}, " + Shown(step.shower.nextItem[1]), Sounds());
		return step;
	}

	public static (EyeFruit[] fruits, GameObject leftEye, GameObject rightEye) PlayEyeFruit ()
	{
		var step = Scene.EyeFruitStep();
		// Only the first two fruits are used, one per eye; fruits[2] gets no press or trigger.
		Player.Use(step.fruits[0].gameObject, step.fruits[0], step.leftEye, 0f);
		Player.Wait(0.6f);
		Player.Use(step.fruits[1].gameObject, step.fruits[1], step.rightEye, 0f);
		Player.Wait(0.6f);
		Print("EyeFruit", $"fruits counter {GameManager.Instance.fruitsCounter}, {step.fruits[0].name} at {step.fruits[0].transform.position}, {step.fruits[1].name} at {step.fruits[1].transform.position}",
			string.Join(", ", step.fruits.Select(fruit => fruit.name + " " + fruit.GetComponent<UITexture>().color)));
		// Waits 200 more frames before reading gravity, depth and which fruits are still active.
		Player.Wait(4f);
		Print("EyeFruit", $"falling {step.fruits[0].GetComponent<Rigidbody>().useGravity}, depth {step.fruits[0].GetComponent<UITexture>().depth}",
			string.Join(", ", step.fruits.Select(fruit => fruit.name + " shown " + fruit.gameObject.activeSelf)), Shown(step.fruits[0].nextButton), Sounds());
		return step;
	}

	static string Shown (GameObject go)
	{
		return go == null ? "nothing shown" : go.name + (go.activeSelf ? " shown" : " hidden");
	}

	static string Sounds ()
	{
		SoundManager sound = SoundManager.Instance;
		// A loop is named only while it plays, but the effect clip is named once it has ever been
		// set, because nothing here clears it. The particle count is a running total since
		// Managers, since Emit only adds to it. Before anything plays, this reads "no loop, shine
		// particles 0".
		return (sound.inGameLoop.isPlaying ? "loop " + sound.inGameLoop.clip.name : "no loop") + (sound.effects.clip == null ? "" : ", last effect " + sound.effects.clip.name)
			+ $", shine particles {EmitShineParticles.Instance.shine.particleCount}";
	}

	static void Print (string step, params string[] lines)
	{
		// The step name is padded to 13 columns, so PimplePopper, the longest at 12 letters, still
		// keeps one space before its text. Each string becomes its own output line.
		foreach(string line in lines)
			Console.WriteLine($"{step,-13}{line}");
	}
}

/*
 * Builds the scene the example plays: Managers starts a fresh frame loop with the shared managers,
 * and each step method makes its tool, targets, tweens and script fields, then runs one frame
 * through Loaded. The helpers build on one another: Make creates an object, Target adds a
 * position, tag, BoxCollider and UITexture, Tool makes a target draggable with a ToolController
 * and an idle pulse, and Locked dims a tool and turns its collider off. AddComponent runs Awake at
 * once, so the fields set here arrive after Awake and before Start. No step clears the scene, so
 * objects pile up from step to step.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds what the game's scene holds: the managers, and for each tool step its objects with their
/// components and fields set as the inspector would. Each step method ends with the scene's first frame.
/// </summary>
public static class Scene
{
	// A new scene with one GameManager, SoundManager and EmitShineParticles.
	public static void Managers ()
	{
		// Without this, objects from an earlier run would keep getting frames, and Time.time,
		// which dates each Invoke, would not start again at zero.
		Engine.Clear();

		Make("GameManager").AddComponent<GameManager>();

		SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
		// Both sources sit on one object, so only these fields tell the loop and the effects
		// source apart.
		sound.inGameLoop = sound.gameObject.AddComponent<AudioSource>();
		sound.effects = sound.gameObject.AddComponent<AudioSource>();
		// Each clip is given a name because Program's Sounds prints clip names.
		sound.lazerSound = new AudioClip { name = "Lazer" };
		sound.showerSound = new AudioClip { name = "Shower" };
		sound.soapSound = new AudioClip { name = "Soap" };
		sound.spraySound = new AudioClip { name = "Spray" };
		sound.pimpleSound = new AudioClip { name = "Pimple" };
		sound.germKillingSound = new AudioClip { name = "GermKilling" };

		EmitShineParticles shine = Make("Shine").AddComponent<EmitShineParticles>();
		shine.shine = shine.gameObject.AddComponent<ParticleEmitter>();
	}

	public static (Shower1 shower, GameObject dirt) Shower1Step ()
	{
		GameObject tool = Tool("Shower", -3f, 2f);
		Shower1 shower = tool.AddComponent<Shower1>();
		shower.showerParticle = Make("ShowerWater").AddComponent<ParticleEmitter>();
		// WetSkin starts clear (alpha 0) and DirtySkin opaque; Program prints both alphas.
		shower.waterDrops = new UITexture[]{ Texture("WetSkin", Clear), Texture("DirtySkin", Color.white) };
		shower.showerParent = tool;
		shower.nextItem = new GameObject[]{ Locked("SprayBottle"), Texture("SprayBottleIcon", Color.gray).gameObject };
		shower.gesture = Make("ShowerGesture");
		shower.towelGesture = Make("TowelGesture", false);
		shower.expressions = Expressions();
		// Player.Press sends OnPress(true) to every script on the tool, so the UIEventTrigger
		// calls OnShowerPressed, and on release OnShowerReleased, while ToolController gets the
		// same message.
		Hook(tool, shower.OnShowerPressed, shower.OnShowerReleased);
		return Loaded((shower, Target("Dirt", "Dirt", 0f, 0f)));
	}

	public static SprayBottle SprayBottleStep ()
	{
		GameObject bottle = Tool("SprayBottle", -3f, 1f);
		// The bottle gets no UIEventTrigger, so a press reaches its scripts only as the OnPress
		// message.
		SprayBottle spray = bottle.AddComponent<SprayBottle>();
		Idle<TweenRotation>(bottle).to = new Vector3(0f, 0f, 30f);
		// The tilt tween waits disabled; once it reaches 30 degrees it disables itself and calls
		// OnTweenFinished.
		bottle.GetComponent<TweenRotation>().onFinished.Add(spray.OnTweenFinished);

		GameObject ball = Target("CottonBall", "CottonBall", 0f, -0.5f);
		ball.AddComponent<UIDragObject>().enabled = false;
		Idle<TweenColor>(ball).to = new Color(0.7f, 0.85f, 1f, 1f);
		Idle<TweenScale>(ball).to = new Vector3(1.2f, 1.2f, 1f);

		spray.cottonBall = ball.GetComponent<UITexture>();
		spray.spray = Make("SprayMist").AddComponent<ParticleEmitter>();
		spray.gesture = Make("SprayGesture");
		spray.gesture2 = Make("CottonBallGesture", false);
		return Loaded(spray);
	}

	public static (PimplePopper popper, GameObject[] pimples) PimplePopperStep ()
	{
		GameObject tool = Tool("PimplePopper", -3f, 0f);
		PimplePopper popper = tool.AddComponent<PimplePopper>();
		popper.pimpleParent = tool;
		popper.cream = new UITexture[]{ Locked("CreamBox").GetComponent<UITexture>(), Locked("Cream").GetComponent<UITexture>() };
		popper.gesture = Make("PopperGesture");
		popper.gesture2 = Make("CreamGesture", false);
		popper.expressions = Expressions();
		// There is no release handler, so Hook adds nothing to onRelease.
		Hook(tool, popper.ONPimplePopperPresed, null);
		return Loaded((popper, Targets("Pimple", "Pimple", 4)));
	}

	public static (SuctionTool suction, GameObject[] pus) SuctionToolStep ()
	{
		GameObject tool = Tool("SuctionTool", -3f, -1f);
		SuctionTool suction = tool.AddComponent<SuctionTool>();
		GameObject pump = Make("SuctionPump");
		pump.AddComponent<UITexture>();
		// The pump tween goes from its default from, the origin, to (0, 0.1, 0) in 25 frames, but
		// only once something enables it.
		suction.suctionPump = Idle<TweenPosition>(pump);
		suction.suctionPump.to = new Vector3(0f, 0.1f, 0f);
		suction.suctionPump.duration = 0.5f;
		suction.laser = Locked("Laser").GetComponent<UITexture>();
		suction.gesture = Make("SuctionGesture");
		suction.gesture2 = Make("LaserGesture", false);

		GameObject[] pus = Targets("Pus", "Puss", 4);
		foreach(GameObject one in pus)
			Idle<TweenAlpha>(one).to = 0f;
		return Loaded((suction, pus));
	}

	public static (Laser laser, GameObject blackhead) LaserStep ()
	{
		GameObject tool = Tool("Laser", -3f, -2f);
		GameObject beam = Make("LaserBeam");
		beam.AddComponent<UITexture>().enabled = false;
		// The Laser script lives on the beam, not on the tool. The tool gets the press through
		// Hook, while the beam, which has no collider, passes Touchable and so receives the
		// triggers.
		Laser laser = beam.AddComponent<Laser>();
		laser.gesture = Make("LaserGesture");
		laser.laserParent = tool;
		laser.expressions = Expressions();
		laser.container1 = Idle<TweenPosition>(Make("Container1"));
		laser.container1.to = new Vector3(0f, -1f, 0f);
		laser.container2 = Make("Container2", false);
		laser.particals = Make("LaserParticles", false);
		Hook(tool, laser.OnLaserPresed, laser.OnLaserReleased);

		GameObject blackhead = Target("Blackhead", "BlackHeads", 0.4f, 0.1f);
		TweenAlpha fade = Idle<TweenAlpha>(blackhead);
		fade.to = 0f;
		// At 0.02 s a frame, 2 s gives 100 frames to fade the blackhead out.
		fade.duration = 2f;
		return Loaded((laser, blackhead));
	}

	public static (GermsLight light, GameObject[] germs) GermsLightStep ()
	{
		GameObject tool = Tool("GermLight", -3f, -3f);
		GameObject beam = Make("GermLightBeam");
		beam.AddComponent<UITexture>().enabled = false;
		GermsLight light = beam.AddComponent<GermsLight>();
		light.lightParent = tool;
		light.blast = new GameObject[7];
		for(int i = 0; i < light.blast.Length; i++)
			light.blast[i] = Make("Blast" + (i + 1), false);
		light.gesture = Make("GermLightGesture");
		light.shower = Locked("Shower");
		light.showerTex = light.shower.GetComponent<UITexture>();
		light.showerGesture = Make("ShowerGesture", false);
		Hook(tool, light.OnLaserPresed, light.OnLaserReleased);

		GameObject[] germs = Targets("Germ", "Germs", 7);
		for(int i = 0; i < germs.Length; i++)
		{
			// Germs are renamed 1 to 7, replacing the Germ1 to Germ7 names that Targets gave them.
			germs[i].name = (i + 1).ToString();
			Idle<TweenRotation>(germs[i]).to = new Vector3(0f, 0f, 360f);
			TweenScale shrink = Idle<TweenScale>(germs[i]);
			shrink.to = new Vector3(0f, 0f, 0f);
			shrink.duration = 0.5f;
			// Each shrink ends after 25 frames and calls GermsDestroyed once, since reaching the
			// end disables the tween.
			shrink.onFinished.Add(light.GermsDestroyed);
		}
		return Loaded((light, germs));
	}

	public static (MaskBrush brush, GameObject mask) MaskBrushStep ()
	{
		GameObject tool = Tool("MaskBrush", -3f, -4f);
		MaskBrush brush = tool.AddComponent<MaskBrush>();
		brush.waterDrops = new UITexture[]{ Texture("MaskCream", Clear) };
		brush.creamBox = Texture("CreamBox", Color.white);
		brush.brushParent = tool;
		// Names repeat across steps, such as Shower and Mask; nothing here looks objects up by
		// name, so the names only label the printed output.
		brush.nextItem = new GameObject[]{ Locked("Shower"), Texture("ShowerIcon", Color.gray).gameObject };
		brush.gesture = Make("BrushGesture");
		brush.towelGesture = Make("TowelGesture", false);
		brush.expressions = Expressions();
		Hook(tool, brush.OnShowerPressed, brush.OnShowerReleased);
		return Loaded((brush, Target("Mask", "Mask", 0f, 0f)));
	}

	public static (Shower2 shower, GameObject mask) Shower2Step ()
	{
		GameObject tool = Tool("Shower", -3f, -5f);
		Shower2 shower = tool.AddComponent<Shower2>();
		shower.showerParticle = Make("ShowerWater").AddComponent<ParticleEmitter>();
		shower.waterDrops = new UITexture[]{ Texture("RinsedSkin", Clear), Texture("MaskLayer", Color.white) };
		shower.showerParent = tool;
		TweenPosition fruitTray = Idle<TweenPosition>(Make("FruitTray"));
		fruitTray.to = new Vector3(0f, -3f, 0f);
		shower.nextItem = new GameObject[]{ fruitTray.gameObject, Make("FruitGesture", false) };
		shower.gesture = Make("ShowerGesture");
		shower.expressions = Expressions();
		Hook(tool, shower.OnShowerPressed, shower.OnShowerReleased);
		return Loaded((shower, Target("Mask", "Mask", 0f, 0f)));
	}

	// Three fruits that share one gesture, next button and list; each has a placement tween first and
	// its idle pulse second.
	public static (EyeFruit[] fruits, GameObject leftEye, GameObject rightEye) EyeFruitStep ()
	{
		string[] names = { "Cucumber", "Lemon", "Orange" };
		EyeFruit[] fruits = new EyeFruit[names.Length];
		TweenScale[] placements = new TweenScale[names.Length];
		GameObject[] all = new GameObject[names.Length];
		GameObject nextButton = Make("NextButton", false), gesture = Make("FruitGesture");
		for(int i = 0; i < names.Length; i++)
		{
			all[i] = Target(names[i], "Untagged", -3f + i, -3f);
			placements[i] = Idle<TweenScale>(all[i]);
			placements[i].to = new Vector3(1.3f, 1.3f, 1f);
			// The pulse is added second and left enabled, so it starts growing towards 1.1 in the
			// Loaded frame; GetComponent<TweenScale> on a fruit returns the placement tween, which
			// was added first.
			all[i].AddComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 1f);
			all[i].AddComponent<UIDragObject>();
			all[i].AddComponent<ToolController>();
			all[i].AddComponent<Rigidbody>();
			fruits[i] = all[i].AddComponent<EyeFruit>();
		}
		foreach(EyeFruit fruit in fruits)
		{
			// All three fruits share the same placements and all arrays, so each fruit holds
			// references to the others.
			fruit.fruits = placements;
			fruit.nextButton = nextButton;
			fruit.gesture = gesture;
			fruit.allFruits = all;
		}
		return Loaded((fruits, Target("LeftEye", "LeftEye", -0.5f, 0.5f), Target("RightEye", "RightEye", 0.5f, 0.5f)));
	}

	/// <summary>
	/// White with alpha 0, for textures that start invisible.
	/// </summary>
	static readonly Color Clear = new Color(1f, 1f, 1f, 0f);

	static T Loaded<T> (T step)
	{
		// Runs one 0.02 s frame. Each new behaviour's Start runs here, so ToolController records
		// the tool's resting place before Player.Enter can move it; the same frame also updates
		// every earlier step's objects.
		Engine.Run(Time.deltaTime);
		return step;
	}

	static GameObject Make (string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		// An inactive object gets no Start or Update from Engine.Run, though its due Invokes still
		// run.
		go.SetActive(active);
		return go;
	}

	// expressions[0] is the calm face, shown while no tool is in use.
	static GameObject[] Expressions ()
	{
		return new GameObject[]{ Make("CalmFace"), Make("WincingFace", false) };
	}

	static UITexture Texture (string name, Color color)
	{
		UITexture texture = Make(name).AddComponent<UITexture>();
		texture.color = color;
		return texture;
	}

	static GameObject Target (string name, string tag, float x, float y)
	{
		GameObject go = Make(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0f);
		// The enabled BoxCollider lets Player treat the object as touchable, and it is the
		// Collider sent with each trigger message.
		go.AddComponent<BoxCollider>();
		go.AddComponent<UITexture>();
		return go;
	}

	static GameObject[] Targets (string name, string tag, int count)
	{
		GameObject[] targets = new GameObject[count];
		for(int i = 0; i < count; i++)
			targets[i] = Target(name + (i + 1), tag, -0.6f + 0.4f * i, 0.3f * (i % 2));
		return targets;
	}

	// A draggable tool with its idle pulse.
	static GameObject Tool (string name, float x, float y)
	{
		GameObject go = Target(name, "Untagged", x, y);
		go.AddComponent<UIDragObject>();
		go.AddComponent<ToolController>();
		Idle<TweenScale>(go).to = new Vector3(1.1f, 1.1f, 1f);
		return go;
	}

	// A tool that a step has yet to unlock: dimmed, with no collider.
	static GameObject Locked (string name)
	{
		// Placed at (3, 0). With its collider off, Player.Press and Player.Trigger skip it for as
		// long as the collider stays off.
		GameObject go = Tool(name, 3f, 0f);
		go.GetComponent<BoxCollider>().enabled = false;
		go.GetComponent<UITexture>().color = Color.gray;
		return go;
	}

	static T Idle<T> (GameObject go) where T : UITweener, new()
	{
		T tween = go.AddComponent<T>();
		// While disabled, the tween gets no Update and holds its factor at 0; PlayForward or
		// PlayReverse enables it.
		tween.enabled = false;
		return tween;
	}

	static void Hook (GameObject tool, Action pressed, Action released)
	{
		// OnPress(true) from Player.Press runs every onPress handler, and OnPress(false) from
		// Release runs every onRelease handler.
		UIEventTrigger trigger = tool.AddComponent<UIEventTrigger>();
		trigger.onPress.Add(pressed);
		if(released != null)
			trigger.onRelease.Add(released);
	}
}

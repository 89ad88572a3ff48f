// The host's part: builds "level1" as a scene would hold it, from the game's scripts. Art and sounds
// are blank placeholders with names.
using System;
using System.Linq;
using UnityEngine;

public static class Level {
	/// <summary>
	/// Creates an object with the given components and places it at x, y, z relative to its parent,
	/// or to the world when parent is null. SetParent is called with false, so the position set
	/// next is read in the parent's space. For example, wheelFL made at (-1.5, -0.5, 2) under the
	/// FrontWheel axle at the car's origin sits at that offset from the car.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, Transform parent = null, params Type[] components) {
		var o = new GameObject(name, components);
		o.transform.SetParent(parent, false);
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// Makes a template object flagged as a prefab, left at the origin with no parent. Engine.Clone
	/// puts each copy at the position it is given, so the template's own place does not matter.
	/// </summary>
	static GameObject Prefab(string name, params Type[] components) {
		var o = new GameObject(name, components);
		o.isPrefab = true;
		return o;
	}

	/// <summary>
	/// Gives o a box collider of the given size, centred on the object. Trigger boxes mark zones
	/// along the road, and the rest are solid. It returns the collider so the caller can reach the
	/// object again through gameObject and add a script to it in the same expression.
	/// </summary>
	static Collider Box(GameObject o, float x, float y, float z, bool trigger) {
		var box = o.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Adds an AudioSource holding a named clip and then the script T on the same object. It
	/// returns the script so its fields can be set in one expression.
	/// </summary>
	static T Sound<T>(GameObject o, string clip) where T : Component {
		o.AddComponent<AudioSource>().clip = Clip(clip);
		return o.AddComponent<T>();
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };
	/// <summary>
	/// Makes count textures named name followed by 0 up to count-1: Textures("countdown", 5) gives
	/// countdown0 through countdown4.
	/// </summary>
	static Texture2D[] Textures(string name, int count) => Enumerable.Range(0, count).Select(i => new Texture2D { name = name + i }).ToArray();

	/// <summary>
	/// Builds every object of the level and sets the scripts' fields. The level name is used only
	/// to name the cutscene clip, so "level1" gives "level1_CutScene". Engine.Load calls this with
	/// loading set, and it sends Awake and Main to the scripts only after this returns, so every
	/// field set here is in place before any script runs.
	/// </summary>
	public static void Build(string level) {
		var smoke = Prefab("smoke", typeof(ParticleEmitter));
		var slipmark = Prefab("slipmark");
		var sand = Prefab("sand", typeof(ParticleEmitter));
		var dust = Prefab("dust", typeof(ParticleEmitter));
		var sparks = Prefab("sparks", typeof(ParticleEmitter));
		var rock = Prefab("rock", typeof(Renderer));
		// BuildCar takes sparks as its ParticleEmitter component and the other effects as whole
		// objects. carScript is the Car on that car template and is given below to the scripts
		// that have a car field.
		var car = BuildCar(smoke, slipmark, sand, dust, sparks.GetComponent<ParticleEmitter>());
		var carScript = car.GetComponent<Car>();

		// The ground is 6000 long and 10 high, centred at y -5 and z 2400. Its top lies at y 0 and
		// it runs from z -600 to 5400, under every zone placed below, from the stuck trigger at
		// -60 to the finish at 2000.
		Box(Make("ground", 0, -5, 2400), 200, 10, 6000, false);
		// The spawn point stands 1.75 above the ground's top, the same height as the checkpoint at
		// z 200.
		Make("spawn", 0, 1.75f, 0).AddComponent<CarGenerator>().car1 = car;

		// The intro takes the camera's target before the camera's own Start clears it.
		var intro = Make("intro", 0, 30, -40, null, typeof(Animation));
		// The first clip added becomes the Animation's default clip, so Play() with no name starts
		// "intro".
		intro.animation.AddClip(new AnimationClip(), "intro");
		var move = intro.AddComponent<CameraMove>();
		var camera = Make("Main Camera", 0, 10, -20, null, typeof(Camera), typeof(Animation));
		// Camera.main returns the first scene object tagged MainCamera that has a Camera, so this
		// tag is what makes this object the main camera.
		camera.tag = "MainCamera";
		// CameraFollowing and SmoothLookAt both aim at this one target transform, and the cutscene
		// below is given it as well.
		var target = Make("camera_target", 0, 2, 60, null, typeof(Animation)).AddComponent<CameraTarget>();
		var follow = camera.AddComponent<CameraFollowing>();
		follow.target = target.transform;
		camera.AddComponent<SmoothLookAt>().target = target.transform;
		var countdown = Make("countdown", 0, 8, 10, null, typeof(Renderer)).AddComponent<Countdown>();
		countdown.countdown = Textures("countdown", 5);
		(countdown.sound123, countdown.soundgo, countdown.gogo) = (Clip("beep"), Clip("go"), Clip("gogo"));
		// One Countdown, with its five textures and three clips, is shared by the follow camera
		// and the intro mover.
		follow.countdown = move.count = countdown;
		(move.cam, move.car) = (follow, carScript);

		var cutscene = Make("cutscene", 0, 40, 100, null, typeof(Animation));
		var clip = new AnimationClip();
		// The curve drives the field ones1 of the cutscene's own Camera_Cutscene_Animation from 0
		// to 1 over one second; an empty path means the same object. Animation.Advance adds 0.02
		// times the state's speed each frame while the clip plays. At speed 1 the field reads 0.5
		// after 25 frames and stays at 1 from frame 50 on, because the curve clamps.
		clip.SetCurve("", typeof(Camera_Cutscene_Animation), "ones1", AnimationCurve.Linear(0, 0, 1, 1));
		// As the only clip on this Animation, it is also its default clip.
		cutscene.animation.AddClip(clip, level + "_CutScene");
		var scene = cutscene.AddComponent<Camera_Cutscene_Animation>();
		(scene.cam, scene.cameratarget) = (follow, target.transform);
		// The button gets no collider; the host's click command reaches it by sending OnMouseDown
		// by name.
		scene.button = Make("cutscene_button", 0, 0, 0).AddComponent<Button_Animation>();

		// Along the road: z rises from the spawn point at 0.
		Box(Make("start_zone", 0, 0, 0), 20, 20, 30, true);
		// The start zone just above covers the spawn point, from z -15 to 15. This stuck trigger
		// lies behind it, from z -65 to -55.
		Box(Make("stuck_trigger", 0, 0, -60), 20, 20, 10, true).gameObject.AddComponent<CheckpointStuckTrigger>();
		var coins = Make("coins", 0, 2, 30).AddComponent<CoinEmit>();
		(coins.barel, coins.barel_D1, coins.barel_D2) = (Prefab("barel"), Prefab("barel_D1"), Prefab("barel_D2"));
		// This 4-deep trigger covers z 58 to 62.
		Box(Make("rumble", 0, 0, 60), 20, 20, 4, true).gameObject.AddComponent<CollisionSoundEffect>().audioClip = Clip("rumble");
		// The create zone at z 100 is given two spawners that stand further on, at z 130 and 140,
		// 5 to either side of the middle. Each spawner holds the rock template, and @object
		// escapes the C# keyword.
		var create = Box(Make("create_zone", 0, 0, 100), 20, 20, 4, true).gameObject.AddComponent<createobject>();
		create.loadobject = new[] { Make("spawner1", -5, 3, 130), Make("spawner2", 5, 3, 140) }
			.Select(o => { var s = o.AddComponent<instantiateobject>(); s.@object = rock; return s; }).ToArray();
		// The checkpoint stands at the spawn's height of 1.75. Its deleteobject list holds the
		// barrier 10 further on, at z 210.
		var checkpoint = Box(Make("checkpoint", 0, 1.75f, 200), 20, 20, 4, true).gameObject.AddComponent<CheckpointReset>();
		checkpoint.deleteobject = new[] { Make("barrier", 0, 2, 210, null, typeof(Renderer)) };
		// The water zone is 40 deep, from z 380 to 420. Its AudioSource and underwater_detection
		// share the object, and water_collider below sits inside it, from z 405 to 415.
		var water = Box(Make("water", 0, 0, 400), 20, 20, 40, true).gameObject;
		var underwater = Sound<underwater_detection>(water, "water");
		underwater.win = Clip("splash");
		// The snow object is placed over the water, 20 up at the same z.
		underwater.par = Make("snow", 0, 20, 400, null, typeof(Renderer)).AddComponent<snow>();
		Box(Make("water_collider", 0, 0, 410), 20, 20, 10, true).gameObject.AddComponent<watercolliderdel>();
		// This zone's endofcontrol is set to true here; the field is false on any EndofControl not
		// set this way.
		Box(Make("end_of_control", 0, 0, 700), 20, 20, 4, true).gameObject.AddComponent<EndofControl>().endofcontrol = true;
		// A thin stuck zone on the road: a car lying on the ground meets it, one on its wheels passes over.
		Box(Make("stuck_point", 0, 0.25f, 1500), 20, 0.5f, 10, true).gameObject.AddComponent<struck_point>();
		// The stuck point above spans y 0 to 0.5 on the ground's top. The finish is solid rather
		// than a trigger and carries the tag "finish".
		Box(Make("finish", 0, 5, 2000), 20, 20, 4, false).gameObject.tag = "finish";

		Make("scroll", 20, 0, 100, null, typeof(Renderer), typeof(ScrollUV));
		Make("spinner", 20, 5, 150, null, typeof(Object_Animation));
		Make("fps", 0, 0, 0, null, typeof(ShowFps));
		// The speed display gets the Car template, five popup textures and a cheer clip of its
		// own, separate from the one on its AudioSource.
		var hud = Sound<speede>(Make("speede", 0, 5, 20), "cheer");
		(hud.car, hud.tex, hud.win) = (carScript, Textures("popup", 5), Clip("cheer"));
	}

	// The car prefab that the spawn point clones.
	static GameObject BuildCar(GameObject smoke, GameObject slipmark, GameObject sand, GameObject dust, ParticleEmitter sparks) {
		// The car template carries its Rigidbody, joint, Car script and engine sound on the root,
		// and every other part is a child. Engine.Clone copies the whole tree and remaps
		// references between its parts to the matching parts of the copy.
		var car = Prefab("main_car_1", typeof(Rigidbody), typeof(ConfigurableJoint));
		// Heavy enough that a boost lifts the car without launching it.
		car.rigidbody.mass = 10;
		var script = Sound<Car>(car, "terrain");
		car.AddComponent<Enginesound_Main>();
		(script.frontWheelDrive, script.rearWheelDrive) = (true, true);
		(script.maxAcceleration, script.maxMotorSpeed, script.minTorque, script.maxTorque, script.motorDrag) = (60, 150, 50, 100, 1);
		// The centre of mass is set 1.5 below the root, lower than the wheel centres at -0.5.
		script.centerOfMass = new Vector3(0, -1.5f, 0);

		// The body sits 0.5 up. Its solid box is 2 wide, 1.5 high and 8 long, so it runs from z -4
		// to 4, past both axles at z ±2.
		var body = Make("Body", 0, 0.5f, 0, car.transform, typeof(carbody), typeof(FloatableWater), typeof(Renderer));
		// Long enough that the front wheels' rays can't reach a wall the body rests against.
		Box(body, 2, 1.5f, 8, false);
		var paint = body.AddComponent<CustomeTexture>();
		(paint.Customtexture, paint.Strips) = (Textures("decal", 141), Textures("strip", 8));
		Make("glass", 0, 1, 0.5f, car.transform, typeof(Renderer), typeof(Custome_CarGlasscolor));
		Make("skin", 0, 0.5f, 0, car.transform, typeof(Renderer)).AddComponent<CarTextureScript>().Customtexture = Textures("skin", 5);
		script.follow = Make("trail", 0, 0.5f, -3, car.transform).AddComponent<TrailRenderer>();
		Sound<carNitro>(Make("nitro", 0, 0.5f, -3.2f, car.transform, typeof(Renderer)), "nitro").car = script;
		// This and the next three sound parts each get a 1-unit solid box, and each has the Car
		// script in its car field.
		Sound<EngineSound>(Box(Make("EngineSound", 0, 0.5f, 1.5f, car.transform), 1, 1, 1, false).gameObject, "engine").car = script;
		Sound<Car_engine_start>(Box(Make("EngineStart", 0, 0.5f, 0.5f, car.transform), 1, 1, 1, false).gameObject, "engine_start").car = script;
		// The tyre and spark sounds share the field name smookk but take different kinds of
		// effect: the dust object and the sparks ParticleEmitter.
		var tyre = Sound<Car_engine_tyer_Sound>(Box(Make("TyreSound", 0, 0.5f, -0.5f, car.transform), 1, 1, 1, false).gameObject, "tyre");
		(tyre.car, tyre.smookk) = (script, dust);
		var spark = Sound<Spark>(Box(Make("Spark", 0, 0.5f, -1.5f, car.transform), 1, 1, 1, false).gameObject, "spark");
		(spark.car, spark.smookk) = (script, sparks);

		// Each wheel gets one graphic child per type here, in this order.
		var wheelSets = new[] { typeof(DestoryMe), typeof(DestoryMeWheel1), typeof(DestoryMeWheel2), typeof(DestoryMeWheel3) };
		// Each tuple gives the axle, the wheel name and its x and z, so wheels stand 1.5 to either
		// side and 2 ahead or behind. Find returns the axle made on the first pass, so FrontWheel
		// and Backwheel are each made once and hold two wheels.
		foreach (var (axle, name, x, z) in new[] { ("FrontWheel", "wheelFL", -1.5f, 2f), ("FrontWheel", "wheelFR", 1.5f, 2f), ("Backwheel", "wheelBL", -1.5f, -2f), ("Backwheel", "wheelBR", 1.5f, -2f) }) {
			var parent = car.transform.Find(axle) ?? Make(axle, 0, 0, 0, car.transform).transform;
			// The wheel sits 0.5 below its axle. All four wheels get the same suspension and
			// friction figures, and carwheelrot is true only for wheelBL.
			var wheel = Make(name, x, -0.5f, z, parent).AddComponent<Wheel>();
			(wheel.wheelRadius, wheel.suspensionRange, wheel.suspensionForce, wheel.suspensionDamp) = (0.5f, 1, 150, 20);
			(wheel.forwardFriction, wheel.forwardSlipFriction, wheel.forwardSlipVelocity, wheel.forwardSlipForce, wheel.forwardStiffnessFactor) = (10, 5, 5, 100, 1);
			(wheel.sidewaysFriction, wheel.sidewaysSlipFriction, wheel.sidewaysSlipVelocity, wheel.sidewaysSlipForce, wheel.sidewaysStiffnessFactor) = (10, 5, 5, 100, 1);
			(wheel.smookk, wheel.slip, wheel.sand, wheel.carwheelrot) = (smoke, slipmark, sand, name == "wheelBL");
			// The graphic children are named Graphic, Graphic1, Graphic2 and Graphic3, because
			// index 0 adds no number. Each sits at the wheel's centre with its own type and a
			// Renderer.
			var graphics = wheelSets.Select((type, i) => Make("Graphic" + (i == 0 ? "" : i.ToString()), 0, 0, 0, wheel.transform, type, typeof(Renderer)).transform).ToArray();
			// Rims and supports are children of the car root, not of the wheel, and are placed at
			// the wheel's x and z. Substring(5) keeps the side letters, so wheelFL gives rimFL and
			// supportFL. followRel is x / 5: -0.3 for a left wheel and 0.3 for a right one.
			var rim = Make("rim" + name.Substring(5), x, -0.5f, z, car.transform).AddComponent<car_IK_rim>();
			(rim.follow, rim.follow1, rim.follow2, rim.follow3, rim.followRel, rim.lookAt) = (graphics[0], graphics[1], graphics[2], graphics[3], new Vector3(x / 5, 0, 0), body.transform);
			// Supports stand at y 0, which is 0.5 above the wheel. They get the same four graphics
			// and an offset of 0.5 up.
			var support = Make("support" + name.Substring(5), x, 0, z, car.transform).AddComponent<car_IK_support>();
			(support.sam1, support.sam2, support.sam3, support.sam4, support.samRel1) = (graphics[0], graphics[1], graphics[2], graphics[3], new Vector3(0, 0.5f, 0));
		}
		return car;
	}
}

/*
 * Checks each job of the level by feeding text commands to Game.Do, such as running a number of
 * frames with inputs held, setting a stored value or clicking a button, and then reading the
 * scene, the car and the stored floats. Play's constructor redirects the console and starts the
 * level. xUnit makes a new instance for each test, so each test gets a freshly started level and a
 * fresh log. The log lines the scripts write, such as spawns, sounds and prints, are checked as
 * text with Output, Count and regexes. The tests run one at a time because the console and the
 * game are static and shared.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// One test for each job the scripts offer. The countdown lets the car go at frame 204.
public class JobTests : Play {
	[Fact]
	public void Spawn() {
		// The time scale is zeroed first, so the last check shows that a single frame of the level
		// sets it back to 1.
		Time.timeScale = 0;
		Do("run 1");
		Assert.Contains("spawn main_car_1(Clone) at (0.00, 1.75, 0.00)", Output);
		Assert.Equal((0f, 1.75f, 0f), (Pref("uni_check_x"), Pref("uni_check_y"), Pref("uni_check_z")));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Countdown() {
		Do("set uni_mastervolume 1", "run 1");
		// The camera starts 150 behind the car's spawn point at z 0.
		Assert.Equal(-150, Find("Main Camera").transform.position.z, 3);
		Assert.Equal(1, Pref("cameratocar"));
		var countdown = Find("countdown");
		Assert.True(countdown.GetComponent<Countdown>().star);
		// Frames 1, 52, 154 and 205 show countdown4, countdown0, countdown2 and countdown3;
		// control is granted only by frame 205, which fits the release at frame 204.
		Assert.Equal("countdown4", Material(countdown, "_MainTex"));
		Do("run 51");
		Assert.Equal("countdown0", Material(countdown, "_MainTex"));
		Do("run 102");
		Assert.Equal("countdown2", Material(countdown, "_MainTex"));
		Assert.Equal(0, Pref("startcarcontrol"));
		Do("run 51");
		Assert.Equal("countdown3", Material(countdown, "_MainTex"));
		Assert.Equal(1, Pref("startcarcontrol"));
		// The three beeps take their volume, 1.00, from the master volume set above.
		Assert.Equal(3, Count("sound beep at (0.00, 8.00, 10.00) volume 1.00"));
		// The sum of the two counts must be 2: go and gogo together play twice, split between the
		// two names in any way.
		Assert.Equal(1, Count("sound go at") + Count("sound gogo at") - 1);
		Do("run 51");
		// The countdown object is gone by frame 256; Find gives null, which converts to false.
		Assert.False(Find("countdown"));
	}

	[Fact]
	public void Drive() {
		// Throttle during the countdown must leave the car at z 0, to one decimal place.
		Do("run 100 Vertical=1");
		Assert.Equal(0, car.transform.position.z, 1);
		// Frame 210 is past the release, so the next 100 frames of throttle move the car while it
		// stays near its spawn height of 1.75.
		Do("run 110", "run 100 Vertical=1");
		Assert.InRange(car.transform.position.z, 20, 200);
		Assert.InRange(car.transform.position.y, 1.5f, 2.1f);
		Assert.False(car.follow.renderer.enabled);
		// The follow object's renderer stays hidden until the car's speed along z reaches 110.
		RunUntil(() => car.rigidbody.velocity.z >= 110);
		Do("run 1 Vertical=1");
		Assert.True(car.follow.renderer.enabled);
		// With x locked by the joint, x stays exactly 0; clearing lockx frees it after one frame.
		Assert.Equal(0, car.transform.position.x);
		Assert.Equal(ConfigurableJointMotion.Locked, car.GetComponent<ConfigurableJoint>().xMotion);
		car.lockx = false;
		Do("run 1");
		Assert.Equal(ConfigurableJointMotion.Free, car.GetComponent<ConfigurableJoint>().xMotion);
	}

	[Fact]
	public void WheelSet() {
		Do("set selectWheels 2", "set Terrain 1", "run 210", "run 30 Vertical=1");
		// With selectWheels 2, each wheel keeps only its second graphic, Graphic1; Find gives null
		// for the rest.
		foreach (var wheel in new[] { "FrontWheel/wheelFL", "Backwheel/wheelBR" })
			Assert.Equal(new[] { false, true, false, false }, new[] { "Graphic", "Graphic1", "Graphic2", "Graphic3" }.Select(g => (bool)Part(wheel).Find(g)));
		var graphic = Part("FrontWheel/wheelFL/Graphic1");
		var rim = Part("rimFL").GetComponent<car_IK_rim>();
		// Positions are compared as their printed strings, so they only have to agree to two
		// decimals.
		Assert.Equal((graphic.position + graphic.TransformDirection(rim.followRel)).ToString(), rim.transform.position.ToString());
		Assert.Equal((graphic.position + new Vector3(0, 0.5f, 0)).ToString(), Part("supportFL").position.ToString());
		Assert.Contains("spawn smoke(Clone)", Output);
		Assert.Contains("spawn slipmark(Clone)", Output);
		Assert.Contains("spawn sand(Clone)", Output);
	}

	/// <summary>
	/// Starts the level again, then uses 210 frames to get past the countdown and 20 frames with
	/// the given input, and returns the motor speed reached.
	/// </summary>
	static float SpeedAfter(string input) {
		Game.Start();
		Do("set uni_PowerBoosters 100", "run 210 Enter", "run 20 " + input);
		return car.motorSpeed;
	}

	[Fact]
	public void Boost() {
		// The boosted run has to beat the plain one by more than 5.
		float plain = SpeedAfter("Vertical=1"), boosted = SpeedAfter("Vertical=1 Jump");
		Assert.True(boosted > plain + 5, $"{boosted} against {plain}");
		// The 20 boosted frames of the last run leave 92 of the 100 boosters.
		Assert.Equal(92, Pref("uni_PowerBoosters"), 1);
		Do("run 2 Fire1");
		Assert.Equal(1.5f, Part("nitro").localScale.y);
		Assert.Equal(1, Count("sound nitro on nitro"));
		// Ten frames take 1.2 of the 10 explosion units, lift the car and shrink the nitro flame
		// to nothing.
		Do("set uni_Powerexposion 10", "run 10");
		Assert.Equal(8.8f, Pref("uni_Powerexposion"), 3);
		Assert.True(car.rigidbody.velocity.y > 1);
		Assert.Equal(0, Part("nitro").localScale.y);
		Do("run 1 Jump");
		Assert.Equal(2, Count("sound nitro on nitro"));
	}

	[Fact]
	public void Checkpoints() {
		// Driving past z 200 stores that checkpoint at height 1.75 and removes the barrier.
		Do("run 210 Enter");
		Assert.True(Find("barrier"));
		DriveTo(215);
		var camera = Find("Main Camera").transform;
		Assert.Equal(-150, camera.position.z);
		Assert.Equal((0f, 1.75f, 200f, 1f), (Pref("uni_check_x"), Pref("uni_check_y"), Pref("uni_check_z"), Pref("checkpoint")));
		Assert.False(Find("barrier"));
		// Backspace returns the car to the checkpoint, nearly still, after it has driven on for 50
		// frames.
		Do("run 50 Vertical=1", "run 1 backspace");
		Assert.Equal(200, car.transform.position.z, 0);
		Assert.Equal(1.75f, car.transform.position.y, 1);
		Assert.InRange(car.rigidbody.velocity.magnitude, 0, 1);
		// The camera ends at 200 − 150 = 50, the same offset as at the start.
		Assert.Equal(50, camera.position.z);
	}

	// On its wheels the car passes over the stuck point; lying on the ground there, it is stuck.
	[Fact]
	public void StuckZones() {
		Do("run 210 Enter");
		DriveTo(1510);
		Assert.Equal(0, Pref("PlayerStuck"));
		(car.transform.position, car.transform.rotation) = (new Vector3(0, 3, 1500), Quaternion.Euler(180, 0, 0));
		// Upside down at z 1500, 3 above the ground and with its motion cleared, the car lands on
		// its roof; the empty input below keeps it from driving off.
		car.rigidbody.Sleep();
		RunUntil(() => Pref("PlayerStuck") == 1, "");
		Do("run 160");
		// 160 frames after it gets stuck, both flags are cleared and the car is back at the z 200
		// checkpoint.
		Assert.Equal((0f, 0f), (Pref("PlayerStuck"), Pref("PlayerStuck_camera")));
		Assert.Equal(200, car.transform.position.z, 0);
		Assert.Equal(50, Find("Main Camera").transform.position.z);
	}

	[Fact]
	public void FinishAndEndOfControl() {
		Do("run 210 Enter");
		DriveTo(690);
		int frames = 0;
		// Counts only the frames that still have control between z 690 and z 710; there must be
		// from one to five.
		RunUntil(() => { if (car.carcontrol) frames++; return car.transform.position.z >= 710; });
		Assert.InRange(frames, 1, 5);
		Assert.Equal(0, Pref("comp"));
		RunUntil(() => Pref("comp") == 1);
		Do("run 100 Vertical=1");
		// Throttle after the finish is ignored, so the car coasts to a stop between z 1990 and z
		// 1998.
		Assert.InRange(car.transform.position.z, 1990, 1998);
		Assert.InRange(car.rigidbody.velocity.z, -1, 1);
		// Log lines carry the frame number after "f"; at least one print of a single digit must
		// appear.
		Assert.Matches(@"f\d+ print \d", Output);
	}

	[Fact]
	public void IntroCamera() {
		Do("run 5");
		var follow = Find("Main Camera").GetComponent<CameraFollowing>();
		Assert.Same(Find("intro").transform, follow.target);
		// Before Enter, the camera follows the playing intro animation and the keys stay unlocked.
		Assert.True(Find("intro").animation.IsPlaying("intro"));
		Assert.Equal(0, Pref("Lockkey"));
		Do("run 1 Enter");
		Assert.Equal(1, Pref("Lockkey"));
		Assert.Same(Find("camera_target").transform, follow.target);
	}

	/// <summary>
	/// Angle in degrees between the camera's forward and the direction to the target; the clamp
	/// keeps rounding from pushing the dot product outside Acos's range of −1 to 1.
	/// </summary>
	static float Angle(Transform camera, Transform target) =>
		(float)(Math.Acos(Math.Clamp(Vector3.Dot(camera.rotation * Vector3.forward, (target.position - camera.position).normalized), -1f, 1f)) * 180 / Math.PI);

	[Fact]
	public void CameraTracking() {
		Do("run 210", "run 50 Vertical=1");
		Transform target = Find("camera_target").transform, body = Part("Body"), camera = Find("Main Camera").transform;
		Assert.Equal(body.position.z + 60, target.position.z, 3);
		Assert.Equal(body.position.y, target.position.y, 3);
		// Facing +x with the target ahead on +z puts the camera about 90° off; one frame turns it
		// to between 75° and 85°, and 100 more bring it within half a degree.
		camera.rotation = Quaternion.Euler(0, 90, 0);
		Do("run 1");
		Assert.InRange(Angle(camera, target), 75, 85);
		Do("run 100");
		Assert.InRange(Angle(camera, target), 0, 0.5f);
	}

	[Fact]
	public void Cutscene() {
		// The click starts the cutscene at half speed and points the camera at it.
		Do("run 210", "click cutscene_button", "run 1 Vertical=1");
		var follow = Find("Main Camera").GetComponent<CameraFollowing>();
		var cutscene = Find("cutscene");
		Assert.Same(cutscene.transform, follow.target);
		Assert.True(cutscene.animation.IsPlaying("level1_CutScene"));
		Assert.Equal(0.5f, cutscene.animation["level1_CutScene"].speed);
		Do("run 50 Vertical=1");
		// While it plays, both flags are 1 and the car has not moved despite the throttle; 55
		// frames later both are 0 and the camera is back on the car.
		Assert.Equal((1f, 1f), (Pref("carcontrol"), Pref("carmotorspeed1")));
		Assert.Equal(0, car.transform.position.z, 1);
		Do("run 55");
		Assert.Equal((0f, 0f), (Pref("carcontrol"), Pref("carmotorspeed1")));
		Assert.Same(Find("camera_target").transform, follow.target);
	}

	[Fact]
	public void Customisation() {
		Do("set uni_carcolor_red 255", "set uni_carcolor_blue 51", "set uni_flames 3", "set uni_numbers 0", "set uni_carStrips 7",
			"set uni_carnationalflag 9", "set uni_Body 2", "set uni_carcolor_glass_green 102", "set car4_main 4", "run 1");
		var body = Part("Body").gameObject;
		// Colour channels are divided by 255, so red 255 gives 1.000 and blue 51 gives 0.200,
		// while alpha stays 255.000.
		Assert.Equal("RGBA(1.000, 0.000, 0.200, 255.000)", Material(body, "_Color"));
		// The decals follow the set commands in order: flames 3, numbers 0, strips 7, flag 9, then
		// body 2 as strip2.
		Assert.Equal(new[] { "decal3", "decal0", "decal7", "decal9", "strip2" },
			new[] { "_DecalTex", "_DecalTex1", "_DecalTex2", "_DecalTex3", "_DecalTex4" }.Select(k => Material(body, k)));
		// Green 102 for the glass gives 102 / 255 = 0.400.
		Assert.Equal("RGBA(0.000, 0.400, 0.000, 255.000)", Material(Part("glass").gameObject, "_Color"));
		Assert.Equal("skin4", Material(Part("skin").gameObject, "_AlphaMap"));
	}

	[Fact]
	public void Sounds() {
		Do("set uni_mastervolume 0.9", "run 210", "run 10 Vertical=0.15");
		Assert.Contains("sound engine_start on EngineStart volume 0.40", Output);
		DriveTo(70);
		// The back-reference \1 requires the tyre sound on the line right after the dust spawn and
		// in the same frame.
		Assert.Matches(@"f(\d+) spawn dust\(Clone\)[^\n]*\nf\1 sound tyre on TyreSound", Output);
		Assert.Contains("spawn sparks(Clone)", Output);
		Assert.Contains("sound spark on Spark", Output);
		Do("run 100 Vertical=1");
		var engine = Part("EngineSound").GetComponent<EngineSound>();
		// For example, motor speed plus audioup of 135 gives a pitch of 1 + 45 / 90 = 1.5; the
		// clamp keeps the pitch between 0.5 and 2.
		Assert.Equal(Mathf.Clamp(1 + (car.motorSpeed + engine.audioup - 90) / 90, 0.5f, 2), engine.audio.pitch, 1);
		Assert.True(engine.audio.pitch > 1);
		Assert.Equal(0.9f, engine.audio.volume, 3);
		Assert.True(Count("sound engine on EngineSound") >= 3);
		Do("run 5");
		// Once the throttle is released, the volume falls from the master 0.9 and settles at 0.5
		// within 25 frames.
		Assert.InRange(engine.audio.volume, 0.51f, 0.89f);
		Do("run 20");
		Assert.Equal(0.5f, engine.audio.volume, 3);
	}

	[Fact]
	public void Water() {
		Do("run 210");
		DriveTo(400);
		Assert.Equal(1, Count("sound splash on water"));
		Assert.Equal(1, Pref("uni_camera_Blur"));
		Assert.False(Find("snow").renderer.enabled);
		DriveTo(430);
		Assert.Equal(0, Pref("uni_camera_Blur"));
		Assert.True(Find("snow").renderer.enabled);
		Assert.Contains("sound stopped on water", Output);
		Assert.False(Part("Body").GetComponent<FloatableWater>());
	}

	[Fact]
	public void Spawners() {
		Do("set playercoin 2", "run 210");
		// With two coins, a single barrel is spawned at the start; the rocks appear only once the
		// car is past z 105.
		Assert.Equal(1, Count("spawn barel_D1(Clone) at (0.00, 2.00, 30.00)"));
		Assert.Equal(0, Count("spawn rock(Clone)"));
		DriveTo(105);
		Do("run 100 Vertical=1");
		// Each rock spawns once at its own position; Count("spawn barel") counts every barrel
		// spawn, so no second barrel has been spawned.
		Assert.Equal(1, Count("spawn rock(Clone) at (-5.00, 3.00, 130.00)"));
		Assert.Equal(1, Count("spawn rock(Clone) at (5.00, 3.00, 140.00)"));
		Assert.Equal(1, Count("spawn barel"));
	}

	[Fact]
	public void Scenery() {
		Do("run 100");
		Assert.Equal(0.99f, Find("scroll").renderer.material.mainTextureOffset.x, 3);
		Assert.Equal(90, Find("spinner").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void Hud() {
		Do("set uni_mastervolume 0.9", "run 1");
		Assert.False(Find("FPS Display"));
		// More than a second of real time has to pass before the FPS display exists and shows its
		// text.
		Thread.Sleep(1100);
		Do("run 1");
		Assert.Matches(@"^\d+\.\dms \d+\.\d\dFPS$", Find("FPS Display").guiText.text);
		var speede = Find("speede").transform;
		Assert.Equal(0.2f, speede.GetComponent<speede>().audio.volume, 3);
		// The speedometer faces the camera to within a degree.
		Assert.Equal(0, Angle(speede, Find("Main Camera").transform), 1);
	}

	// A long boost tips the car over; it lies still on the ground until r sets it upright.
	[Fact]
	public void RightingTheCar() {
		Do("set uni_PowerBoosters 1000", "run 205 Enter", "run 200 Vertical=1 Jump", "run 300");
		var lying = car.transform.position;
		// An absolute w of at most 0.95 means the car is turned by more than about 36° (2·acos
		// 0.95).
		Assert.InRange(Math.Abs(car.transform.rotation.w), 0, 0.95f);
		Assert.InRange(lying.y, 0, 5);
		Do("run 10");
		// Ten idle frames leave the printed position exactly the same; r then restores an upright
		// rotation, with an absolute w of 1.
		Assert.Equal(lying.ToString(), car.transform.position.ToString());
		Do("run 1 r");
		Assert.Equal(1, Math.Abs(car.transform.rotation.w), 4);
		Do("run 100 Vertical=1");
		Assert.True(car.transform.position.z > lying.z + 30);
	}
}

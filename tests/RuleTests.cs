/*
 * Each test scripts settings and frame runs as command strings, then checks stored prefs, named
 * scene parts, decal textures, the car's state or counted output lines, so every case pins one
 * game rule to a visible result.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : Play {
	[Fact]
	public void CheckpointOnlyRaisesTheSavedZ() {
		// A saved z of 300 ahead of a car stopping at 215 must survive: the checkpoint flag
		// becomes 1, but 215 is lower than 300, so the stored value is not replaced.
		Do("set uni_check_z 300", "run 210");
		DriveTo(215);
		Assert.Equal((1f, 300f), (Pref("checkpoint"), Pref("uni_check_z")));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(5)]
	public void WheelSetOutsideOneToFourKeepsNoSetAndLeavesTheRims(int set) {
		// Sets 0 and 5 fall outside 1 to 4, so no wheel graphic child may appear and the rim keeps
		// its default local position.
		Do($"set selectWheels {set}", "run 210", "run 30 Vertical=1");
		Assert.DoesNotContain(new[] { "Graphic", "Graphic1", "Graphic2", "Graphic3" }, g => Part("FrontWheel/wheelFL").Find(g));
		Assert.Equal("(-1.50, -0.50, 2.00)", Part("rimFL").localPosition.ToString());
	}

	[Fact]
	public void BodiesFiveToSevenForceDecal140AndNoneFallsBackTo140() {
		// Body 6 lies in 5 to 7, so all four decal slots read decal140 whatever flames, numbers
		// and strips say, while slot 4 follows the body as strip6.
		Do("set uni_Body 6", "set uni_flames 3", "set uni_numbers 4", "set uni_carStrips 7", "set uni_carnationalflag 9", "run 1");
		var body = Part("Body").gameObject;
		Assert.Equal(new[] { "decal140", "decal140", "decal140", "decal140", "strip6" },
			new[] { "_DecalTex", "_DecalTex1", "_DecalTex2", "_DecalTex3", "_DecalTex4" }.Select(k => Material(body, k)));
		Do("set uni_Body 1", "set uni_flames 0", "set uni_numbers -1", "run 1");
		Assert.Equal(new[] { "decal140", "decal140", "strip1" }, new[] { "_DecalTex", "_DecalTex1", "_DecalTex4" }.Select(k => Material(body, k)));
	}

	[Fact]
	public void ReverseIsCappedAtMinus30() {
		// After 150 frames of full reverse the motor speed settles between -30 and -29, and the z
		// velocity matches.
		Do("run 210 Enter", "run 150 Vertical=-1");
		Assert.InRange(car.motorSpeed, -30, -29);
		Assert.InRange(car.rigidbody.velocity.z, -31, -29);
	}

	[Theory]
	[InlineData("speedPressed", "speed", 0.8f, 0.3f)]
	[InlineData("backPressed", "back", -0.8f, 0.3f)]
	[InlineData("upPressed", "up", 0.2f, 0.8f)]
	[InlineData("downPressed", "down", 0.2f, -0.8f)]
	public void OnScreenButtonsOverrideTheAxes(string pressed, string value, float motor, float steering) {
		// A pressed flag replaces only its own axis: speed 0.8 overrides Vertical 0.2, while
		// Horizontal 0.3 passes through unchanged.
		Do($"set {pressed} 1", $"set {value} 0.8", "run 210", "run 1 Vertical=0.2 Horizontal=0.3");
		Assert.Equal((motor, steering), (car.motorInput, car.steeringInput));
	}

	[Fact]
	public void StuckCarGoesBackToTheCheckpointAfterAboutThreeSeconds() {
		Do("set checkpoint 1", "run 210 Enter");
		// Once stuck, 145 frames later the car is still behind z -30; 10 frames more clear both
		// flags and return it to z 0.
		RunUntil(() => Pref("PlayerStuck") == 1, "Vertical=-1");
		Do("run 145");
		Assert.Equal((1f, 0f), (Pref("PlayerStuck"), Pref("PlayerStuck_camera")));
		Assert.True(car.transform.position.z < -30);
		Do("run 10");
		Assert.Equal((0f, 0f), (Pref("PlayerStuck"), Pref("PlayerStuck_camera")));
		Assert.Equal(0, car.transform.position.z, 0);
	}

	[Fact]
	public void WithoutCheckpointTheLevelReloads() {
		Do("run 210 Enter");
		RunUntil(() => Pref("reset") == 1, "Vertical=-1");
		Do("run 145");
		// The first load is counted at 145 frames and the reset load at 155; backspace reloads
		// only while no checkpoint is set.
		Assert.Equal(1, Count("load level1"));
		Do("run 10");
		Assert.Equal((2, 0f), (Count("load level1"), Pref("reset")));
		Do("run 1 backspace");
		Assert.Equal(3, Count("load level1"));
		Do("set checkpoint 1", "run 1", "run 1 backspace");
		Assert.Equal(3, Count("load level1"));
	}

	[Fact]
	public void BoostStockIsClearedAt130WithoutBoosting() {
		Do("set uni_PowerBoosters 50", "run 210 Enter");
		// Boosters stay at 50 below 130; 20 throttle frames then zero them while speed stays under
		// 131.
		RunUntil(() => car.motorSpeed >= 129);
		Assert.Equal(50, Pref("uni_PowerBoosters"));
		Do("run 20 Vertical=1");
		Assert.Equal(0, Pref("uni_PowerBoosters"));
		Assert.InRange(car.motorSpeed, 120, 131);
	}

	[Theory]
	[InlineData(0, "")]
	[InlineData(1, "spawn barel(Clone)")]
	[InlineData(3, "spawn barel_D2(Clone)")]
	public void CoinsSpawnOnlyForPlayercoinOneToThree(int coin, string spawned) {
		Do($"set playercoin {coin}", "run 5");
		Assert.Equal(spawned, Regex.Match(Output, @"spawn barel\S*").Value);
		Assert.InRange(Count("spawn barel"), 0, 1);
	}

	[Fact]
	public void RRightsTheCarOnlyWhileItTouchesSomething() {
		Do("run 210", "run 30 Vertical=1");
		Assert.InRange(car.transform.eulerAngles.x, 350, 359.5f);
		Do("run 1 r");
		Assert.InRange(car.transform.eulerAngles.x, 350, 359.5f);
	}
}

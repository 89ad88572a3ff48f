using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's level as the example does and plays typed commands on it.
public abstract class Play {
	readonly StringWriter output = new StringWriter();
	protected Play() { Console.SetOut(output); Game.Start(); }

	protected string Output => output.ToString();
	protected int Count(string text) => Regex.Matches(Output, Regex.Escape(text)).Count;
	protected static void Do(params string[] lines) { foreach (var line in lines) Game.Do(line); }
	protected static GameObject Find(string path) => GameObject.Find(path);
	protected static Car car => Find("main_car_1(Clone)").GetComponent<Car>();
	protected static Transform Part(string path) => Find("main_car_1(Clone)/" + path).transform;
	protected static float Pref(string key) => PlayerPrefs.GetFloat(key);
	protected static string Material(GameObject o, string key) => o.renderer.material.values[key].ToString();

	// One frame at a time until the car's root passes z.
	protected static void DriveTo(float z, string input = "Vertical=1") {
		for (int i = 0; i < 3000 && car.transform.position.z < z; i++) Do("run 1 " + input);
		Assert.True(car.transform.position.z >= z, "the car did not reach z " + z);
	}
	// One frame at a time until the pref is set.
	protected static void ReverseUntil(string pref) {
		for (int i = 0; i < 1000 && Pref(pref) == 0; i++) Do("run 1 Vertical=-1");
		Assert.Equal(1, Pref(pref));
	}
}

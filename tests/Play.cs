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

	// One frame at a time, holding the input, until done says so; a job that never gets there fails.
	protected static void RunUntil(Func<bool> done, string input = "Vertical=1") {
		for (int i = 0; i < 3000 && !done(); i++) Do("run 1 " + input);
		Assert.True(done(), "not reached in 3000 frames");
	}
	protected static void DriveTo(float z) => RunUntil(() => car.transform.position.z >= z);
}

// Shared steps of the tests: a fresh start of the game through the example, typed lines, and a look at the scene.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play
{
	protected string Screen;

	protected Play () => Screen = Game.Start ();

	/// <summary>Types the lines into the example; no script may have thrown.</summary>
	protected string Type (params string[] lines)
	{
		Screen = string.Concat (lines.Select (Game.Do));
		Assert.DoesNotContain ("Exception", Screen);
		return Screen;
	}

	protected static T Get<T> (string name) where T : class => Find (name).GetComponent<T> ();
	protected static int Count (string name) => Host.Scene.Count (g => g.name == name);
	protected static RAIN.Core.WorkingMemory Memory (string unit) => Find (unit).GetComponentInChildren<RAIN.Core.AIRig> ().AI.WorkingMemory;
	protected static void Place (string name, float x, float y, float z) => Find (name).transform.position = new Vector3 (x, y, z);

	/// <summary>Where an object faces, in degrees about Y.</summary>
	protected static double Heading (string name) => Heading (Find (name).transform);

	protected static double Heading (Transform t)
	{
		var f = t.forward;
		return Math.Atan2 (f.x, f.z) * 180 / Math.PI;
	}

	/// <summary>A scene object by name, shown or hidden.</summary>
	protected static GameObject Find (string name) => Host.Scene.FirstOrDefault (g => g.name == name);
}

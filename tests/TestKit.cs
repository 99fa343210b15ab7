// Shared by the tests: a fresh world for each test (its own save folder, seeded random), the
// example's scenes, and small lookups. A script exception (logged to stderr, as Unity does) fails the test.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly StringWriter errors = new StringWriter();
	readonly TextWriter stderr = Console.Error;
	protected readonly string saveFolder = Directory.CreateTempSubdirectory("runner-test").FullName;

	protected GameTest()
	{
		StandIn.Reset();
		StandIn.persistentDataPath = saveFolder;
		StandIn.adResult = ShowResult.Finished;
		StandIn.purchasePaid = false;
		UnityEngine.Random.InitState(7);
		Console.SetError(errors);
		Placeholders.Register();
		StandIn.RegisterScene(0, MenuScene.Build);
		StandIn.RegisterScene(1, GameScene.Build);
	}

	public void Dispose()
	{
		Console.SetError(stderr);
		StandIn.Reset();
		Directory.Delete(saveFolder, true);
		Assert.Equal("", errors.ToString());
	}

	// A new process on the same save folder: everything in memory is gone.
	protected static void Restart()
	{
		StandIn.Reset();
		Placeholders.Register();
		StandIn.RegisterScene(0, MenuScene.Build);
		StandIn.RegisterScene(1, GameScene.Build);
	}

	protected static void LoadScene(int index)
	{
		StandIn.LoadScene(index);
		StandIn.Frame();
	}

	protected static void Click(string name) => Assert.True(Program.Click(name), "no button " + name);

	protected static T Find<T>(string name) where T : Component =>
		UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name);

	protected static string Text(string name) => Find<Text>(name).text;

	protected static bool Shown(string name) =>
		UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name == name);
}

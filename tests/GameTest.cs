using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts the program the player's way: a fresh save folder, a seeded Random, the example's scene.
public abstract class GameTest
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "parking-tests", Path.GetRandomFileName());

	protected GameTest()
	{
		Directory.CreateDirectory(dataPath);
		Application.persistentDataPath = dataPath;
		Random.InitState(1);
		Scene.Build();
	}

	// Runs typed commands; returns what the last one printed. A command that fails to find its target fails the test.
	protected string Run(params string[] lines)
	{
		string output = "";
		foreach (string line in lines)
		{
			output = Commands.Run(line);
			Assert.False(output.StartsWith("no ") || output.StartsWith("unknown") || output.StartsWith("usage") || output.StartsWith("an ad"), line + ": " + output);
		}
		return output;
	}

	protected string Show() { return Commands.Run("show"); }

	protected static T Find<T>(string name) where T : Component
	{
		return Object.FindObjectsOfType<T>(true).First(c => c.name == name);
	}
}

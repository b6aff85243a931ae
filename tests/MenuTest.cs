using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as the example does, in a save folder of its own, and keeps what it prints.
public abstract class MenuTest : IDisposable
{
	protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "menu-test-" + Guid.NewGuid().ToString("N"));
	private readonly StringWriter console = new StringWriter();
	private readonly TextWriter standardOut = Console.Out;

	protected MenuTest()
	{
		Console.SetOut(console);
	}

	protected string Output
	{
		get { return console.ToString(); }
	}

	protected RGKGameUIHelper Menu
	{
		get { return Game.Menu; }
	}

	protected void Start()
	{
		Game.Start(SaveFolder);
	}

	protected void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Game.Execute(line);
		}
	}

	protected dfControl Control(string path)
	{
		return Game.Path(path);
	}

	protected string Text(string path)
	{
		dfControl control = Control(path);
		return control is dfLabel ? ((dfLabel)control).Text : ((dfButton)control).Text;
	}

	public void Dispose()
	{
		Assert.Empty(EngineHost.Errors);
		Console.SetOut(standardOut);
		if (Directory.Exists(SaveFolder))
		{
			Directory.Delete(SaveFolder, true);
		}
	}
}

using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: starts a scene as the example's host does, with the test's own saved data, server
/// records and settings (the environment is put back afterwards), and reads the scene's objects.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>The example's sample stage: eleven pieces on colour 1.</summary>
	protected const string SAMPLE = "1,0;4,2,0,0,0;4,3,6,0,0;2,5,3,0,0;0,8,2,0,0;5,7,4,0,0;6,9,5,0,0;2,10,8,0,0;7,3,7,0,0;7,5,11,0,0;1,1,1,0,1;8,0,9,0,0";
	private static readonly string[] ENV = { "PLAYERPREFS_FILE", "STAGE_RECORDS_FILE", "NETWORK", "LANG" };
	private readonly string[] mEnv = Array.ConvertAll(ENV, Environment.GetEnvironmentVariable);
	private readonly string mDir = Directory.CreateTempSubdirectory().FullName;
	protected string mRecords = "{}";
	protected string mNetwork = "on";
	protected string mLang = "en_US.UTF-8";

	/// <summary>
	/// Writes the saved ints and strings and the server records to files, sets the settings, starts the scene.
	/// Host.Start again restarts the game on the same files.
	/// </summary>
	protected void Start(string _scene, params (string key, object value)[] _prefs)
	{
		string prefs = Path.Combine(mDir, "prefs.json"), records = Path.Combine(mDir, "records.json");
		File.WriteAllText(prefs, JsonSerializer.Serialize(new
		{
			ints = _prefs.Where(_p => _p.value is int).ToDictionary(_p => _p.key, _p => _p.value),
			strings = _prefs.Where(_p => _p.value is string).ToDictionary(_p => _p.key, _p => _p.value)
		}));
		File.WriteAllText(records, mRecords);
		string[] values = { prefs, records, mNetwork, mLang };
		for(int ii = 0;ii < ENV.Length;ii++)
		{
			Environment.SetEnvironmentVariable(ENV[ii], values[ii]);
		}
		Host.Start(_scene);
	}

	public void Dispose()
	{
		for(int ii = 0;ii < ENV.Length;ii++)
		{
			Environment.SetEnvironmentVariable(ENV[ii], mEnv[ii]);
		}
		Directory.Delete(mDir, true);
	}

	protected static void Run(params string[] _lines)
	{
		foreach(string line in _lines)
		{
			Host.Run(line);
		}
	}

	/// <summary>The first object of that name under _parent, inactive ones too.</summary>
	protected static GameObject Child(Transform _parent, string _name)
	{
		for(int ii = 0;ii < _parent.childCount;ii++)
		{
			Transform t = _parent.GetChild(ii);
			GameObject found = t.name == _name ? t.gameObject : Child(t, _name);
			if(found != null)
			{
				return found;
			}
		}
		return null;
	}

	protected static GameObject Child(string _parent, string _name)
	{
		return Child(Host.Find(_parent).transform, _name);
	}

	protected static string Text(string _parent, string _name)
	{
		return Child(_parent, _name).GetComponent<TextMesh>().text;
	}

	/// <summary>The open dialog's text, null while it is closed.</summary>
	protected static string DialogText()
	{
		return UnityEngine.Object.FindObjectOfType<Tk2dDialogManager>().IsOpenDialog() ? Host.Find("DialogText").GetComponent<TextMesh>().text : null;
	}

	/// <summary>What _action writes to standard output.</summary>
	protected static string Output(Action _action)
	{
		TextWriter old = Console.Out;
		StringWriter writer = new StringWriter();
		Console.SetOut(writer);
		try
		{
			_action();
		}
		finally
		{
			Console.SetOut(old);
		}
		return writer.ToString();
	}
}

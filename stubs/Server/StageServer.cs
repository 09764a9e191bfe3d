// Stand-in for the game's server: this player's stage records (play count, clear count, hearts by stage number),
// read from the JSON file named by the environment variable STAGE_RECORDS_FILE, e.g.
// {"0":{"playNum":8,"clearNum":3,"recommend":2}}; unset or missing file: no records. Answers arrive through
// Engine.Post on a later frame; an error while Engine.Reachability is NotReachable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The server's records of this player's stages.
/// </summary>
public static class StageServer
{
	/// <summary>
	/// One stage's record.
	/// </summary>
	public class Record
	{
		public long playNum;
		public long clearNum;
		public int recommend;
	}

	public static void GetMyStageRecords(Action<Dictionary<int, Record>> _onSuccess, Action<string> _onError)
	{
		Engine.Post(() =>
		{
			if (Engine.Reachability == NetworkReachability.NotReachable)
			{
				_onError("Network not reachable");
				return;
			}
			string path = Environment.GetEnvironmentVariable("STAGE_RECORDS_FILE");
			_onSuccess(!File.Exists(path) ? new Dictionary<int, Record>()
				: JsonSerializer.Deserialize<Dictionary<int, Record>>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true }));
		});
	}
}

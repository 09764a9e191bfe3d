using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TapjoyUnity;
using GoogleMobileAds.Api;

/// <summary>
/// The engine's part: starts the game in a scene and turns typed lines into the input, contacts and
/// frames the engine would deliver.
/// </summary>
public static class Host
{
	public const float FRAME_TIME = 1.0f / 30.0f;
	private const string USAGE = "lines: tap <button> | down|move|up <x> <y> | key escape | type <slot 1-4> <text> | " +
		"contact <object> <seconds> [<x> <y>] [<other object>] | wait <seconds> | send <object> <method> [<arg> ...] | " +
		"velocity <object> <vx> <vy> | video watched|skipped | network on|off | pause on|off | print | quit";

	/// <summary>Named buttons: the button object, and the object and method its tap sends to.</summary>
	private static Dictionary<string, (GameObject button, GameObject target, string method)> mButtons =
		new Dictionary<string, (GameObject, GameObject, string)>();

	public static void AddButton(string _name, GameObject _button, GameObject _target, string _method)
	{
		mButtons[_name] = (_button, _target, _method);
	}

	/// <summary>
	/// Forgets the buttons of destroyed objects (an unloaded scene's); those kept across scenes stay.
	/// </summary>
	public static void ClearButtons()
	{
		foreach(string name in mButtons.Keys.Where(_n => !mButtons[_n].button).ToList())
		{
			mButtons.Remove(name);
		}
	}

	/// <summary>
	/// Resets the engine, makes and starts the managers the earlier scenes would have left, connects
	/// the ad plug-in, loads the scene and runs frames until it and the replies it asked for are up.
	/// </summary>
	public static void Start(string _scene)
	{
		Engine.Reset();
		ClearButtons();
		StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME, false);
		Engine.SceneLoader = Scenes.Load;
		Engine.Build(Scenes.BuildManagers);
		Engine.Frame(FRAME_TIME);
		Tapjoy.Connect();
		Application.LoadLevel(_scene);
		Frames(6);
	}

	public static void Frames(int _num)
	{
		for(int ii = 0;ii < _num && !Engine.Quitting;ii++)
		{
			Engine.Frame(FRAME_TIME);
		}
	}

	private static int FrameNum(string _seconds)
	{
		return Math.Max(1, (int)Math.Round(float.Parse(_seconds, CultureInfo.InvariantCulture) / FRAME_TIME));
	}

	private static Vector3 Point(string _x, string _y)
	{
		return new Vector3(float.Parse(_x, CultureInfo.InvariantCulture), float.Parse(_y, CultureInfo.InvariantCulture), 0);
	}

	/// <summary>
	/// A typed word as a method's argument: a whole number, true or false, a number, else the text.
	/// </summary>
	private static object Arg(string _word)
	{
		return int.TryParse(_word, out int i) ? i : bool.TryParse(_word, out bool f) ? f :
			float.TryParse(_word, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : _word;
	}

	/// <summary>
	/// Does one typed line; false on quit, or once the game has quit.
	/// </summary>
	public static bool Run(string _line)
	{
		string[] w = _line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0)
		{
			return true;
		}
		try
		{
			switch(w[0])
			{
			case "quit":
				PlayerPrefs.Save();
				return false;
			case "print":
				Print();
				return true;
			case "tap":
				if(!mButtons.TryGetValue(w[1], out var b))
				{
					throw new KeyNotFoundException("no button " + w[1]);
				}
				if(!b.button || !b.button.activeInHierarchy)
				{
					Console.WriteLine("(" + w[1] + " is not shown)");
					return true;
				}
				Engine.Post(() => b.target.SendMessage(b.method));
				break;
			case "down":
			case "move":
			case "up":
				Engine.SetTouch(w[0] != "up", Point(w[1], w[2]));
				break;
			case "key":
				Engine.PressKey(Enum.Parse<KeyCode>(w[1], true));
				break;
			case "type":
				int no = int.Parse(w[1]) - 1;
				if(!Scenes.mSlotInput[no])
				{
					throw new KeyNotFoundException("no slot " + w[1]);
				}
				string text = _line.Substring(_line.IndexOf(w[1]) + w[1].Length).Trim();
				// As an input field does: the text is selected whole on focus, so the first character replaces
				// it; each character goes in at the caret, a frame apart.
				for(int ii = 0;ii < text.Length;ii++)
				{
					string c = text.Substring(ii, 1);
					bool first = ii == 0;
					Engine.Post(() =>
					{
						InputField input = Scenes.mSlotInput[no];
						int caret = first ? 0 : Math.Min(input.caretPosition, input.text.Length);
						input.text = (first ? "" : input.text).Insert(caret, c);
						input.caretPosition = caret + 1;
						Scenes.mSlotText[no].text = input.text;
					});
					Step();
				}
				Engine.Post(() =>
				{
					Scenes.mSlotCheck[no].Check();
					Scenes.mSlotText[no].text = Scenes.mSlotInput[no].text;
				});
				break;
			case "contact":
				Contact(w);
				return !Engine.Quitting;
			case "wait":
				Frames(FrameNum(w[1]));
				return !Engine.Quitting;
			case "send":
				GameObject obj = Find(w[1]);
				string method = w[2];
				object[] args = w.Skip(3).Select(Arg).ToArray();
				Engine.Post(() =>
				{
					if(!Engine.Send(obj, method, args))
					{
						Console.WriteLine("(" + w[1] + " has no method " + method + ")");
					}
				});
				break;
			case "velocity":
				(Find(w[1]).GetComponent<Rigidbody2D>() ?? throw new KeyNotFoundException(w[1] + " has no body")).velocity = Point(w[2], w[3]);
				break;
			case "video":
				if(!RewardBasedVideoAd.Instance.Close(w[1] == "watched"))
				{
					Console.WriteLine("(no video is shown)");
					return true;
				}
				break;
			case "network":
				Engine.Reachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "pause":
				StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME, w[1] == "on");
				break;
			default:
				Console.WriteLine(USAGE);
				return true;
			}
		}
		catch(Exception e) when(e is IndexOutOfRangeException || e is KeyNotFoundException || e is FormatException ||
			e is ArgumentException)
		{
			Console.WriteLine(e is KeyNotFoundException ? "(" + e.Message + ")" : USAGE);
			return true;
		}
		Step();
		return !Engine.Quitting;
	}

	/// <summary>
	/// One frame, and one more when a scene was loaded at its end, so that the new scene has started.
	/// </summary>
	private static void Step()
	{
		Camera camera = Camera.main;
		Engine.Frame(FRAME_TIME);
		if(camera != Camera.main)
		{
			Engine.Frame(FRAME_TIME);
		}
	}

	/// <summary>
	/// The physics engine's messages while the ball (or the other object named) touches a piece:
	/// enter on the first frame, stay on each frame of the time given, then exit. The contact point
	/// is the point given, else the incoming object's position.
	/// </summary>
	private static void Contact(string[] _w)
	{
		GameObject piece = Find(_w[1]);
		bool point = _w.Length > 4 && float.TryParse(_w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
		GameObject other = Find(_w.Length > (point ? 5 : 3) ? _w[_w.Length - 1] : "Ball");
		Collider2D pieceCol = piece.GetComponent<Collider2D>() ?? throw new KeyNotFoundException(_w[1] + " has no collider");
		Collider2D otherCol = other.GetComponent<Collider2D>() ?? throw new KeyNotFoundException(other.name + " has no collider");
		int num = FrameNum(_w[2]);
		for(int ii = 0;ii <= num;ii++)
		{
			string step = ii == 0 ? "Enter" : ii == num ? "Exit" : "Stay";
			Engine.Post(() =>
			{
				if(!piece || !other)
				{
					return;
				}
				Vector2 at = point ? Point(_w[3], _w[4]) : other.transform.position;
				piece.SendMessage("OnCollision" + step + "2D", new Collision2D(otherCol, pieceCol,
					new[] { new ContactPoint2D(at, otherCol, pieceCol) }));
				piece.SendMessage("OnTrigger" + step + "2D", otherCol);
				other.SendMessage("OnCollision" + step + "2D", new Collision2D(pieceCol, otherCol,
					new[] { new ContactPoint2D(at, pieceCol, otherCol) }));
				other.SendMessage("OnTrigger" + step + "2D", pieceCol);
			});
			Engine.Frame(FRAME_TIME);
		}
	}

	/// <summary>
	/// The active objects in hierarchy order, each with its depth.
	/// </summary>
	private static IEnumerable<(Transform t, int depth)> Walk(Transform _t, int _depth)
	{
		if(_t.gameObject.activeInHierarchy)
		{
			yield return (_t, _depth);
			for(int ii = 0;ii < _t.childCount;ii++)
			{
				foreach(var item in Walk(_t.GetChild(ii), _depth + 1))
				{
					yield return item;
				}
			}
		}
	}

	/// <summary>
	/// The first active object of that name, in hierarchy order.
	/// </summary>
	public static GameObject Find(string _name)
	{
		return Engine.Roots.SelectMany(_g => Walk(_g.transform, 0)).FirstOrDefault(_p => _p.t.name == _name).t?.gameObject ??
			throw new KeyNotFoundException("no object " + _name);
	}

	private static string Hex(Color _c)
	{
		return "#" + string.Concat(new[] { _c.r, _c.g, _c.b, _c.a }.Select(_v => ((int)Math.Round(_v * 255)).ToString("X2")));
	}

	private static string Num(float _v)
	{
		return (Math.Round(_v, 2) + 0.0).ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Prints the scene's state, then each active object (indented under its parent) with its world
	/// position, turn, scale and what it shows.
	/// </summary>
	public static void Print()
	{
		var dialog = UnityEngine.Object.FindObjectOfType<Tk2dDialogManager>();
		var stage = UnityEngine.Object.FindObjectOfType<Challenge_StageManager>();
		var help = UnityEngine.Object.FindObjectOfType<Scene_EditHelp>();
		Console.WriteLine("scene " + Application.loadedLevelName + ", points " + GameSaveData.GetGamePoint() +
			(dialog && dialog.IsOpenDialog() ? ", dialog open" : "") + (help && help.IsShow() ? ", help shown" : "") +
			(stage ? ", clear " + stage.IsGameClear() : "") +
			(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME) ? ", paused" : ""));
		foreach(var (t, depth) in Engine.Roots.SelectMany(_g => Walk(_g.transform, 0)))
		{
			var s = new StringBuilder(new string(' ', 2 * depth) + t.name + " (" + Mathf.RoundToInt(t.position.x) + "," +
				Mathf.RoundToInt(t.position.y) + ")");
			if(Mathf.RoundToInt(t.eulerAngles.z) % 360 != 0)
			{
				s.Append(" rot " + Mathf.RoundToInt(t.eulerAngles.z));
			}
			if(t.localScale.x != 1 || t.localScale.y != 1)
			{
				s.Append(" scale " + Num(t.localScale.x) + "x" + Num(t.localScale.y));
			}
			if(t.gameObject.layer != 0)
			{
				s.Append(" layer " + t.gameObject.layer);
			}
			if(t.GetComponent<TextMesh>() is TextMesh c1)
			{
				s.Append(" text \"" + c1.text.Replace("\n", "\\n") + "\" " + Hex(c1.color));
			}
			if(t.GetComponent<Text>() is Text c2)
			{
				s.Append(" text \"" + c2.text + "\"");
			}
			if(t.GetComponent<tk2dSprite>() is tk2dSprite c3)
			{
				s.Append(" sprite " + c3.spriteId + " " + Hex(c3.color));
			}
			if(t.GetComponent<tk2dSlicedSprite>() is tk2dSlicedSprite c4)
			{
				s.Append(" sliced " + Num(c4.dimensions.x) + "x" + Num(c4.dimensions.y) + " " + Hex(c4.color));
			}
			if(t.GetComponent<ParticleSystem>() is ParticleSystem c5)
			{
				s.Append(" particles " + Hex(c5.startColor) + (c5.isPlaying ? " playing" : ""));
			}
			if(t.GetComponent<Rigidbody2D>() is Rigidbody2D c6)
			{
				s.Append(c6.isKinematic ? " kinematic" : " body v(" + Num(c6.velocity.x) + "," + Num(c6.velocity.y) + ")");
			}
			Console.WriteLine(s);
		}
	}
}

/*
 * Builds every stage piece twice in code, once as an edit piece and once as a play piece. Build
 * makes an inactive root that holds a StageEdit_ObjList, then calls Piece for each number and
 * stores the two arrays in the list's private fields by name through Engine.SetField. Piece
 * chooses a kind from KIND and makes a root with a StageEdit_Obj and a main sprite part. For play
 * pieces only, it then adds that kind's behaviours, colliders and bodies. Last it adds an overlap
 * frame sized from the footprint and fills the StageEdit_Obj fields from the lists that Part and
 * the switch build up.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The piece prefabs, made in code as the prefab files would be: for every number under PIECE_NUM an
/// edit piece (its look only) and a play piece (with its behaviours, its play objects inactive until
/// ObjActive), kept under an inactive root as prefabs are not in the scene. Each piece's root is the
/// centre of its footprint of 64 x 64 cells.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// KIND has 12 names, so Piece makes numbers 12 to 19 as Block. Block also stands at 1 and 10,
	/// so those two numbers make the same piece.
	/// </summary>
	public const int PIECE_NUM = 20;
	/// <summary>The kinds of the first numbers; the other numbers are plain one-cell blocks.</summary>
	public static readonly string[] KIND =
		{ "Ball", "Block", "FallBar", "GoalSwitch", "MoveObj", "Piston", "SpringBox", "LightBall", "Cross", "RotStick", "Block", "LightBox" };

	/// <summary>
	/// Makes the prefabs and the list that holds them.
	/// </summary>
	public static StageEdit_ObjList Build()
	{
		GameObject root = new GameObject("Prefabs");
		root.SetActive(false);
		StageEdit_ObjList list = root.AddComponent<StageEdit_ObjList>();
		var edit = new StageEdit_Obj[PIECE_NUM];
		var play = new StageEdit_Obj[PIECE_NUM];
		// Both arrays are filled in one pass, so edit[ii] and play[ii] are always the two forms of
		// piece ii, and both arrays are PIECE_NUM long.
		for(int ii = 0;ii < PIECE_NUM;ii++)
		{
			edit[ii] = Piece(ii, false, root.transform);
			play[ii] = Piece(ii, true, root.transform);
		}
		// The arrays go in by private field name, so these strings must match the field names of
		// StageEdit_ObjList.
		Engine.SetField(list, "mEditStageObjPref", edit);
		Engine.SetField(list, "mStageObjPref", play);
		return list;
	}

	/// <summary>
	/// Makes a child of _parent at (_x, _y) with sprite _spriteId and appends that sprite to
	/// _sprites. The order of Part calls in Piece is therefore the order of the piece's mSprite
	/// array.
	/// </summary>
	private static GameObject Part(string _name, Transform _parent, float _x, float _y, int _spriteId, List<tk2dSprite> _sprites)
	{
		GameObject go = Scenes.Make(_name, _parent, _x, _y);
		_sprites.Add(Scenes.Sprite(go, _spriteId));
		return go;
	}

	/// <summary>
	/// Only Ball and Cross pass true. LightBall and LightBox get a non-kinematic body instead.
	/// </summary>
	private static Rigidbody2D Body(GameObject _go, bool _kinematic)
	{
		Rigidbody2D body = _go.AddComponent<Rigidbody2D>();
		body.isKinematic = _kinematic;
		return body;
	}

	private static StageEdit_Obj Piece(int _no, bool _play, Transform _parent)
	{
		// A number past the end of KIND, for example 15, becomes "Block".
		string kind = _no < KIND.Length ? KIND[_no] : "Block";
		GameObject root = Scenes.Make((_play ? "Piece" : "EditPiece") + _no, _parent, 0, 0);
		StageEdit_Obj obj = root.AddComponent<StageEdit_Obj>();
		// The footprint is in cells: Piston takes two rows and every other kind one. The overlap
		// frame below is size * 64, so it is 64 x 128 for Piston.
		var size = new Vector2(1, kind == "Piston" ? 2 : 1);
		var sprites = new List<tk2dSprite>();
		var objs = new List<GameObject>();
		// Block uses sprite 4. Other kinds use 10 plus the first index of their name in KIND, for
		// example Ball 10, Piston 15 and Cross 18.
		GameObject main = Part(kind, root.transform, 0, 0, kind == "Block" ? 4 : 10 + System.Array.IndexOf(KIND, kind), sprites);
		objs.Add(main);
		switch(kind)
		{
		case "Ball":
			if(_play)
			{
				// Only the play form gets the tag, the script, a circle of radius 24 and a
				// kinematic body. The edit form keeps just its sprite.
				main.tag = Challenge_Data.TAG_BALL;
				main.AddComponent<Challenge_Ball>();
				main.AddComponent<CircleCollider2D>().radius = 24;
				Body(main, true);
			}
			break;
		case "FallBar":
			// The bar is raised 24 above the footprint centre in both forms, so edit and play
			// pieces line up. Only play pieces get waitTime and the 64 x 16 collider.
			main.transform.localPosition = new Vector3(0, 24, 0);
			if(_play)
			{
				EditObj_FallBar bar = main.AddComponent<EditObj_FallBar>();
				Engine.SetField(bar, "waitTime", 1.0f);
				Engine.SetField(bar, "mCollider", Scenes.Box(main, 64, 16));
			}
			break;
		case "GoalSwitch":
			// The button is a child of main with sprite 30. It goes into sprites but not objs, so
			// it is switched on and off only through main.
			GameObject button = Part("Button", main.transform, 0, 12, 30, sprites);
			if(_play)
			{
				Scenes.Box(main, 64, 64);
				EditObj_GoalSwitch goal = main.AddComponent<EditObj_GoalSwitch>();
				GameObject effect = Scenes.Make("GoalEffect", main.transform, 0, 12);
				GoalEffectScript script = effect.AddComponent<GoalEffectScript>();
				Engine.SetField(script, "mParticle", effect.AddComponent<ParticleSystem>());
				// GoalEffectScript gets the piece root's transform, while EditObj_SwitchEffect
				// below gets the StageEdit_Obj itself.
				Engine.SetField(script, "mSwitch", root.transform);
				GameObject glow = Scenes.Make("SwitchEffect", main.transform, 0, 0);
				glow.AddComponent<ParticleSystem>();
				Engine.SetField(glow.AddComponent<EditObj_SwitchEffect>(), "mSwitch", obj);
				Engine.SetField(goal, "mGoalSwitch", button);
				Engine.SetField(goal, "mGoalSwitchObj", obj);
				Engine.SetField(goal, "mGallEffect", script);
			}
			break;
		case "MoveObj":
			// The path hangs from the piece root, not from main, so it stays in place when main
			// moves. P1 is 128 to the right of P0, two cells away. Edit pieces get the path too.
			GameObject path = Scenes.Make("Path", root.transform, 0, 0);
			Transform[] points = { Scenes.Make("P0", path.transform, 0, 0).transform, Scenes.Make("P1", path.transform, 128, 0).transform };
			if(_play)
			{
				Scenes.Box(main, 64, 64);
				EditObj_MoveObj move = main.AddComponent<EditObj_MoveObj>();
				Engine.SetField(move, "PATH", points);
				Engine.SetField(move, "target", main.transform);
				Engine.SetField(move, "PathList", path.transform);
				Engine.SetField(move, "mObjData", obj);
			}
			break;
		case "Piston":
			// The block grows along its own x, turned to point up from the footprint's bottom; its bar rides on BarPos.
			main.transform.localPosition = new Vector3(0, -64, 0);
			main.transform.localRotation = Quaternion.Euler(0, 0, 90);
			// BarPos is 90 along main's x axis, which the 90-degree turn points up. In the piece
			// it therefore sits at (0, -64 + 90) = (0, 26).
			GameObject barPos = Scenes.Make("BarPos", main.transform, 90, 0);
			// The bar hangs from the root, so main's turn does not carry it. It joins objs so that
			// it is switched off along with main.
			GameObject pistonBar = Part("PistonBar", root.transform, 0, -37, 32, sprites);
			objs.Add(pistonBar);
			if(_play)
			{
				Scenes.Box(main, 64, 64);
				EditObj_PistonBlock piston = main.AddComponent<EditObj_PistonBlock>();
				Engine.SetField(piston, "m_AroundTime", 2.0f);
				Engine.SetField(piston, "m_pistonBarPos", barPos.transform);
				Engine.SetField(piston, "m_Target", pistonBar);
				Engine.SetField(piston, "mObjData", obj);
				Engine.SetField(pistonBar.AddComponent<EditObj_PistonBlockBar>(), "mCollider", Scenes.Box(pistonBar, 60, 16));
			}
			break;
		case "SpringBox":
			// Bar 0 (named BoxSprite) is the top side, bar 1 the bottom one.
			GameObject top = Part("BoxSprite", main.transform, 0, 28, 34, sprites);
			GameObject bottom = Part("BoxSpriteBottom", main.transform, 0, -28, 34, sprites);
			if(_play)
			{
				Scenes.Box(main, 64, 48);
				EditObj_SpringBox spring = main.AddComponent<EditObj_SpringBox>();
				// Only the main component gets MAIN_FLG and the Animator. The components on the
				// two bars keep their defaults and go into mBar in the order top, then bottom.
				Engine.SetField(spring, "MAIN_FLG", true);
				Engine.SetField(spring, "m_Animator", main.AddComponent<Animator>());
				Scenes.Box(top, 64, 8);
				Scenes.Box(bottom, 64, 8);
				Engine.SetField(spring, "mBar", new[] { top.AddComponent<EditObj_SpringBox>(), bottom.AddComponent<EditObj_SpringBox>() });
			}
			break;
		case "LightBall":
			if(_play)
			{
				Body(main, false);
				main.AddComponent<CircleCollider2D>().radius = 24;
				main.AddComponent<EditObj_BallLight>();
			}
			break;
		case "LightBox":
			if(_play)
			{
				Body(main, false);
				Scenes.Box(main, 64, 64);
				main.AddComponent<EditObj_BoxLight>();
			}
			break;
		case "Cross":
			if(_play)
			{
				Body(main, true);
				Scenes.Box(main, 64, 16);
				// Cross is a kinematic 64 x 16 bar with its rotation speed set to 90.
				Engine.SetField(main.AddComponent<EditObj_Cross>(), "m_RotationSpeed", 90.0f);
			}
			break;
		case "RotStick":
			if(_play)
			{
				Scenes.Box(main, 64, 16);
				main.AddComponent<EditObj_RotStick>();
			}
			break;
		default:
			if(_play)
			{
				// Block and every number past KIND get a full-cell 64 x 64 box, in the play form
				// only.
				Scenes.Box(main, 64, 64);
			}
			break;
		}
		// The frame hangs from the root and never goes into objs, so neither form switches it off
		// here.
		GameObject frame = Scenes.Make("OverlapFrame", root.transform, 0, 0);
		frame.AddComponent<tk2dSlicedSprite>().dimensions = size * 64;
		if(!_play)
		{
			// Edit pieces end with an empty mObj, so nothing of theirs is deactivated and their
			// look stays shown.
			objs.Clear();
		}
		// For a play piece this turns off main (and, for Piston, its bar), which also hides every
		// part made under main.
		objs.ForEach(_o => _o.SetActive(false));
		Engine.SetField(obj, "mSize", size);
		Engine.SetField(obj, "mObj", objs.ToArray());
		Engine.SetField(obj, "mOverlapFrame", frame);
		Engine.SetField(obj, "mSprite", sprites.ToArray());
		return obj;
	}
}

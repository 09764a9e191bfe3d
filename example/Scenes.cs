/*
 * Builds each scene in code when the engine asks for it by name. Load first clears the buttons
 * Host knows, then runs one builder. Each builder starts with BuildCamera, calls Prefabs.Build
 * where pieces are needed, and creates objects with Make, Sprite, Box, Label and Button. It then
 * wires the game scripts' private fields by name through Engine.SetField. Button and BuildSlot
 * register tap targets with Host under a name. BuildManagers is not called by Load; it makes the
 * objects that stay across scenes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code, as the scene files would, the managers kept across scenes and the scenes EDIT_SELECT,
/// STAGE_EDIT, CHALLENGE and EDIT_MODE (empty but for its camera), with every serialized field set. Missing
/// art and sounds are blank placeholders. Screen point == world point: the camera sits at (320, 568).
/// </summary>
public static class Scenes
{
	/// <summary>Each edit-select slot's name field, its check and its text, for typing.</summary>
	public static InputField[] mSlotInput = new InputField[4];
	/// <summary>
	/// BuildSlot(n) sets index n of these arrays. Because they are static, they always point at the
	/// slots of the latest EDIT_SELECT build.
	/// </summary>
	public static InputCheck[] mSlotCheck = new InputCheck[4];
	public static Text[] mSlotText = new Text[4];

	/// <summary>
	/// The engine's scene loader.
	/// </summary>
	public static void Load(string _name)
	{
		// The clear runs before any builder, so only the buttons registered while building this
		// scene are added after it.
		Host.ClearButtons();
		switch(_name)
		{
		case "EDIT_SELECT":
			BuildEditSelect();
			break;
		case "STAGE_EDIT":
			BuildStageEdit();
			break;
		case "CHALLENGE":
			BuildChallenge();
			break;
		// EDIT_MODE and any name not listed here get only the camera and TouchManager.
		default:
			BuildCamera();
			break;
		}
	}

	/// <summary>
	/// With a null parent the object sits at the root, so _x and _y are then world coordinates, as
	/// for the challenge background.
	/// </summary>
	public static GameObject Make(string _name, Transform _parent, float _x, float _y)
	{
		GameObject go = new GameObject(_name);
		go.transform.parent = _parent;
		go.transform.localPosition = new Vector3(_x, _y, 0);
		return go;
	}

	public static tk2dSprite Sprite(GameObject _go, int _spriteId)
	{
		tk2dSprite sprite = _go.AddComponent<tk2dSprite>();
		sprite.spriteId = _spriteId;
		return sprite;
	}

	public static BoxCollider2D Box(GameObject _go, float _width, float _height)
	{
		BoxCollider2D box = _go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(_width, _height);
		return box;
	}

	public static TextMesh Label(string _name, Transform _parent, float _x, float _y, string _text)
	{
		TextMesh text = Make(_name, _parent, _x, _y).AddComponent<TextMesh>();
		text.text = _text;
		return text;
	}

	/// <summary>
	/// A 2D Toolkit UI button: a labelled box that sends _method to _target when tapped.
	/// </summary>
	public static GameObject Button(string _name, Transform _parent, float _x, float _y, GameObject _target, string _method)
	{
		// The label shows the button's name, and the same name is the key given to Host.AddButton,
		// so a button made as "prev" reads prev and is tapped as prev. Every button gets the same
		// 160 x 80 box, whatever its text.
		GameObject button = Label(_name, _parent, _x, _y, _name).gameObject;
		Box(button, 160, 80);
		Host.AddButton(_name, button, _target, _method);
		return button;
	}

	/// <summary>
	/// The managers kept across scenes, as the earlier scenes leave them.
	/// </summary>
	public static void BuildManagers()
	{
		new GameObject("SceneManager").AddComponent<SceneManager>();
		GameObject audio = new GameObject("AudioManager");
		AudioManager sound = audio.AddComponent<AudioManager>();
		// There is one clip per AudioManager.SE_INDEX name, in declaration order, so a sound's
		// enum value indexes its clip. Each blank clip is named after its entry.
		Engine.SetField(sound, "mSeClip", System.Array.ConvertAll(System.Enum.GetNames(typeof(AudioManager.SE_INDEX)), _n => new AudioClip(_n)));
		Engine.SetField(sound, "mBgmClip", new[] { new AudioClip("MENU") });
		// Two sound-effect sources and one music source.
		Engine.SetField(sound, "mSeSource", new[] { Make("Se0", audio.transform, 0, 0).AddComponent<AudioSource>(), Make("Se1", audio.transform, 0, 0).AddComponent<AudioSource>() });
		Engine.SetField(sound, "mBgmSource", Make("Bgm", audio.transform, 0, 0).AddComponent<AudioSource>());
		new GameObject("NiftyNetwork").AddComponent<NiftyNetwork>();
		AdManager ad = new GameObject("AdManager").AddComponent<AdManager>();
		// Every interstitial type gets the same skip count of 2, which the ad tests count against.
		ad.INST_LOAD_SKIP_NUM = ad.INST_CLEAR_SKIP_NUM = ad.INST_GAMEOVER_SKIP_NUM = ad.INST_EDIT_CLEAR_SKIP_NUM = ad.INST_EDIT_GAMEOVER_SKIP_NUM = 2;
		ad.ADMOB_APP_ID_IOS = ad.ADMOB_BANNER_ID_IOS = ad.ADMOB_INST_ID_IOS = ad.ADMOB_VIDEO_ID_IOS = "";
		// The dialog and its dimming back sit at the screen centre (320, 568). The back is sprite
		// 0 tinted half-transparent black. Both are hidden at the end of this method.
		ad.mDialogBack = Make("AdDialogBack", ad.transform, 320, 568);
		Sprite(ad.mDialogBack, 0).color = new Color(0, 0, 0, 0.5f);
		ad.mDialogObj = Make("AdDialog", ad.transform, 320, 568);
		Label("AdDialogText", ad.mDialogObj.transform, 0, 50, "No video can be played now.");
		// The dialog's button sends ClickDialog to the AdManager's own object.
		Button("ad_dialog", ad.mDialogObj.transform, 0, -100, ad.gameObject, "ClickDialog");
		ad.mDialogBack.SetActive(false);
		ad.mDialogObj.SetActive(false);
	}

	/// <summary>
	/// Every scene's camera (with GlobalCameraManager) and TouchManager.
	/// </summary>
	public static void BuildCamera()
	{
		GameObject go = new GameObject("Camera");
		// The camera is centred on (320, 568) and sits at z -10, in front of the scene's z 0
		// objects. An orthographic size of 568 shows world y from 0 to 1136.
		go.transform.position = new Vector3(320, 568, -10);
		go.tag = "MainCamera";
		Camera camera = go.AddComponent<Camera>();
		camera.orthographicSize = 568;
		Engine.SetField(go.AddComponent<GlobalCameraManager>(), "mCamera", camera);
		// Every scene that Load builds gets exactly one TouchManager, because each builder calls
		// this method once.
		new GameObject("TouchManager").AddComponent<TouchManager>();
	}

	/// <summary>
	/// The paged select screen of the player's stages: title bar and footer (coloured by language), four slots,
	/// page buttons, return, help (its frame fitted by IponeX_Fix) and dialog.
	/// </summary>
	public static void BuildEditSelect()
	{
		BuildCamera();
		StageEdit_ObjList list = Prefabs.Build();
		GameObject scene = new GameObject("EditSelect");
		Scene_EditSelect select = scene.AddComponent<Scene_EditSelect>();
		// The title bar sits at the top (y 1090) and the footer at the bottom (y 40). Both get
		// Edit_ColorLocalize, and the footer is tinted gray.
		GameObject title = Make("TitleBar", scene.transform, 320, 1090), footer = Make("Footer", scene.transform, 320, 40);
		Sprite(title, 50);
		Sprite(footer, 51).color = Color.gray;
		title.AddComponent<Edit_ColorLocalize>();
		footer.AddComponent<Edit_ColorLocalize>();
		var slots = new EditSelect_Stage[4];
		for(int ii = 0;ii < slots.Length;ii++)
		{
			// Slots are made in order 0 to 3, so mStage[n] is slot n + 1 and owns mSlotInput[n].
			slots[ii] = BuildSlot(ii, scene.transform);
		}
		Engine.SetField(select, "mStage", slots);
		Engine.SetField(select, "mStageObjPref", list);
		// The page and return buttons send to the EditSelect object, where Scene_EditSelect sits.
		Engine.SetField(select, "mPrevButton", Button("prev", scene.transform, 90, 1090, scene, "ClickPrev"));
		Engine.SetField(select, "mNextButton", Button("next", scene.transform, 550, 1090, scene, "ClickNext"));
		Engine.SetField(select, "mPageText", Label("PageText", scene.transform, 320, 1090, ""));
		Button("return", scene.transform, 90, 40, scene, "ClickReturn");

		// Help is a root of its own. Its panel is centred and starts hidden, and help_close sends
		// ClickClose to the object that holds Scene_EditHelp.
		GameObject help = new GameObject("Help");
		GameObject panel = Make("HelpPanel", help.transform, 320, 568);
		GameObject helpFrame = Make("HelpFrame", panel.transform, 0, 0);
		tk2dSlicedSprite sliced = helpFrame.AddComponent<tk2dSlicedSprite>();
		sliced.dimensions = new Vector2(600, 900);
		IponeX_Fix fix = helpFrame.AddComponent<IponeX_Fix>();
		// IponeX_Fix gets the 600 x 900 sliced frame to fit, with SetY at -20.
		Engine.SetField(fix, "SetY", -20f);
		Engine.SetField(fix, "mFixslicedSprite", sliced);
		Label("HelpText", panel.transform, 0, 100, "Tap a slot to make your own stage.");
		Button("help_close", panel.transform, 0, -300, help, "ClickClose");
		panel.SetActive(false);
		Engine.SetField(help.AddComponent<Scene_EditHelp>(), "mHelpPanel", panel);
		BuildDialog();
	}

	/// <summary>
	/// One slot (the whole slot is its button): preview on its background, name field, stats, star,
	/// create prompt, unlock effect and lock.
	/// </summary>
	private static EditSelect_Stage BuildSlot(int _no, Transform _parent)
	{
		// Slots are numbered from 1 in their names (slot1 to slot4) but from 0 in _no.
		string name = "slot" + (_no + 1);
		// The grid is two slots by two: x is 165 or 475 and y is 800 or 280. For example slot 3
		// (_no 2) is at (165, 280).
		GameObject slot = Make(name, _parent, 165 + 310 * (_no % 2), 800 - 520 * (_no / 2));
		Box(slot, 300, 500);
		// The slot's 300 x 500 box is its tap area. The slot sends ClickFrame to its own object,
		// where EditSelect_Stage is added next.
		Host.AddButton(name, slot, slot, "ClickFrame");
		EditSelect_Stage stage = slot.AddComponent<EditSelect_Stage>();
		GameObject back = Make("Background", slot.transform, 0, 50);
		Sprite(back, 0);
		Engine.SetField(stage, "mBackGroud", back.AddComponent<tk2dSpriteController>());
		// The create anchor sits just inside the top-left corner of the 300 x 500 box (half sizes
		// 150 and 250).
		Engine.SetField(stage, "mCreateAnchor", Make("CreateAnchor", slot.transform, -135, 240).AddComponent<EditObj_Stage>());

		GameObject field = Make("NameField", slot.transform, 0, -160);
		InputField input = field.AddComponent<InputField>();
		mSlotInput[_no] = input;
		mSlotText[_no] = Make("NameInput", field.transform, 0, 0).AddComponent<Text>();
		mSlotCheck[_no] = field.AddComponent<InputCheck>();
		// InputCheck's text field gets the InputField on the same object. The Text child is kept
		// in mSlotText for typing.
		Engine.SetField(mSlotCheck[_no], "text", input);
		// The name label and the name field share (0, -160). The three counts sit in a row at y
		// -200, with Recommend below the first. mText holds all five in this order.
		TextMesh[] texts = { Label("Name", slot.transform, 0, -160, ""), Label("PlayNum", slot.transform, -100, -200, ""),
			Label("ClearNum", slot.transform, 0, -200, ""), Label("ClearRate", slot.transform, 100, -200, ""),
			Label("Recommend", slot.transform, -100, -240, "") };
		Engine.SetField(stage, "mStageName", texts[0]);
		Engine.SetField(stage, "mStageNameInput", mSlotText[_no]);
		Engine.SetField(stage, "mInputField", input);
		Engine.SetField(stage, "mPlayNum", texts[1]);
		Engine.SetField(stage, "mClearNum", texts[2]);
		Engine.SetField(stage, "mClearRate", texts[3]);
		Engine.SetField(stage, "mRecommend", texts[4]);
		Engine.SetField(stage, "mText", texts);

		GameObject star = Make("Star", slot.transform, 120, 230);
		Sprite(star, 40);
		Engine.SetField(stage, "mStar", star);
		Engine.SetField(stage, "mCreateText", Label("CreateText", slot.transform, 0, 50, "Create").gameObject);
		Engine.SetField(stage, "mUnlockEffect", Make("UnlockEffect", slot.transform, 0, 50).AddComponent<ParticleSystem>());
		GameObject cover = Make("Lock", slot.transform, 0, 50);
		// EditSelect_Lock gets sprite 42, and the same component goes to the slot as
		// mUnlockAnchor.
		Engine.SetField(cover.AddComponent<EditSelect_Lock>(), "mSprite", Sprite(cover, 42));
		Engine.SetField(stage, "mUnlockAnchor", cover.GetComponent<EditSelect_Lock>());
		return stage;
	}

	/// <summary>
	/// The dialog: text, frame, yes button and no button, closed at first.
	/// </summary>
	public static void BuildDialog()
	{
		GameObject go = new GameObject("Dialog");
		Tk2dDialogManager dialog = go.AddComponent<Tk2dDialogManager>();
		GameObject root = Make("DialogRoot", go.transform, 320, 568);
		GameObject frame = Make("Frame", root.transform, 0, 0);
		frame.AddComponent<tk2dSlicedSprite>().dimensions = new Vector2(600, 400);
		// The no button is made first so that the button itself can be kept as mNoButton; the yes
		// button is kept only as its label.
		GameObject no = Button("no", root.transform, 120, -120, go, "ClickNo");
		Engine.SetField(dialog, "mDialogRoot", root);
		Engine.SetField(dialog, "mText", Label("DialogText", root.transform, 0, 0, ""));
		Engine.SetField(dialog, "mYesLabel", Button("yes", root.transform, -120, -120, go, "ClickYes").GetComponent<TextMesh>());
		Engine.SetField(dialog, "mNoLabel", no.GetComponent<TextMesh>());
		Engine.SetField(dialog, "mNoButton", no);
		Engine.SetField(dialog, "mFrame", frame.AddComponent<tk2dSlicedController>());
		// Hiding the root leaves the dialog closed until Tk2dDialogManager opens it.
		root.SetActive(false);
	}

	/// <summary>
	/// The stage editor: the grid (top-left cell at (64, 1040)) with its select frame and delete button,
	/// and the palette of one button per piece in two rows below it.
	/// </summary>
	public static void BuildStageEdit()
	{
		BuildCamera();
		StageEdit_ObjList list = Prefabs.Build();
		GameObject go = new GameObject("Stage");
		StageEdit_Stage stage = go.AddComponent<StageEdit_Stage>();
		// The select frame and CreatePos both start at (64, 1040), the grid's top-left cell. The
		// frame is hidden until it is used.
		GameObject frame = Make("SelectFrame", go.transform, 64, 1040);
		frame.AddComponent<tk2dSlicedSprite>();
		StageEdit_SelectFrame select = frame.AddComponent<StageEdit_SelectFrame>();
		Engine.SetField(select, "mFrame", frame.AddComponent<tk2dSlicedController>());
		frame.SetActive(false);
		Engine.SetField(stage, "mStageObjList", list);
		Engine.SetField(stage, "mCreatePos", Make("CreatePos", go.transform, 64, 1040));
		Engine.SetField(stage, "mSelectFrame", select);
		// Delete sits at the bottom right (550, 40) and sends ClickDeleteMode to the Stage object.
		Button("delete", go.transform, 550, 40, go, "ClickDeleteMode");

		GameObject palette = new GameObject("ObjManager");
		StageEdit_ObjManager manager = palette.AddComponent<StageEdit_ObjManager>();
		var buttons = new StageEdit_ObjButton[Prefabs.PIECE_NUM];
		for(int ii = 0;ii < buttons.Length;ii++)
		{
			// The palette has ten buttons per row, 64 apart: button 0 is at (32, 200), button 9 at
			// (608, 200), button 10 at (32, 120) and button 19 at (608, 120). mObjButton[ii]
			// matches piece number ii.
			GameObject button = Make("Button" + ii, palette.transform, 32 + 64 * (ii % 10), 200 - 80 * (ii / 10));
			Box(button, 64, 64);
			buttons[ii] = button.AddComponent<StageEdit_ObjButton>();
		}
		GameObject paletteFrame = Make("PaletteFrame", palette.transform, 32, 200);
		// The frame starts on button 0 and is 68 square, so it shows 2 around each side of a 64
		// button.
		paletteFrame.AddComponent<tk2dSlicedSprite>().dimensions = new Vector2(68, 68);
		Engine.SetField(manager, "mStage", stage);
		Engine.SetField(manager, "mObjButton", buttons);
		Engine.SetField(manager, "mSelectFrame", paletteFrame);
	}

	/// <summary>
	/// The play scene: stage manager, box manager, background, the heart heal effect, and the edit-stage
	/// manager with its anchors, the stage body (top-left cell at (64, 920)) with its wall and its two
	/// weight colliders.
	/// </summary>
	public static void BuildChallenge()
	{
		BuildCamera();
		StageEdit_ObjList list = Prefabs.Build();
		// The background has no parent, so it sits at world (320, 568), the screen centre.
		GameObject back = Make("Background", null, 320, 568);
		Sprite(back, 0);
		new GameObject("StageManager").AddComponent<Challenge_StageManager>();
		Challenge_BoxManager box = new GameObject("BoxManager").AddComponent<Challenge_BoxManager>();
		GameObject go = new GameObject("EditStageManager");
		Challenge_EditStageManager manager = go.AddComponent<Challenge_EditStageManager>();
		GameObject anchor = Make("CreateAnchor", go.transform, 320, 568);
		GameObject body = Make("Stage", anchor.transform, 0, 0);
		// The stage body is kinematic, so it has a body but is not moved by gravity.
		body.AddComponent<Rigidbody2D>().isKinematic = true;
		Sprite(Make("Wall", body.transform, 0, 0), 2);
		Engine.SetField(manager, "m_BoxManager", box);
		// GRID_SIZE is copied from StageEdit_Stage, so the editor and the play scene use the same
		// cell size.
		Engine.SetField(manager, "GRID_SIZE", StageEdit_Stage.GRID_SIZE);
		// Relative to the anchor at (320, 568), CreatePos lands at world (320 - 256, 568 + 352) =
		// (64, 920).
		Engine.SetField(manager, "mCreatePos", Make("CreatePos", body.transform, -256, 352));
		Engine.SetField(manager, "mCreateAnchor", anchor);
		Engine.SetField(manager, "mBackGroud", back.AddComponent<tk2dSpriteController>());
		Engine.SetField(manager, "mStageObjPref", list);
		Engine.SetField(manager, "mStage", body.AddComponent<EditObj_Stage>());
		// The two 16 x 16 weight colliders land at world (120, 168) and (520, 168).
		Engine.SetField(manager, "mWeightCollider", new[] { Box(Make("Weight0", body.transform, -200, -400), 16, 16),
			Box(Make("Weight1", body.transform, 200, -400), 16, 16) });
		Engine.SetField(manager, "mShareStageCreateAnchor", Make("ShareAnchor", go.transform, 0, 0));

		HeartHealEffect heal = Make("HeartHeal", null, 320, 300).AddComponent<HeartHealEffect>();
		// The particle prefab is made under the list, inside the inactive Prefabs root, so it
		// stays inactive like the piece prefabs.
		Engine.SetField(heal, "mHealEffectPref", Make("HealParticle", list.transform, 0, 0).AddComponent<ParticleSystem>());
		Engine.SetField(heal, "mHealEffectAnchor", Make("HealAnchor", heal.transform, 0, 0).transform);
		Engine.SetField(heal, "mWaveEffect", Make("Wave", heal.transform, 0, 0).AddComponent<ParticleSystem>());
		Engine.SetField(heal, "mMoveLength", 100f);
		Engine.SetField(heal, "mRotSpeed", 90f);
		Engine.SetField(heal, "PLAY_TIME", 1f);
	}
}

// The tutorial demos and messages, the level goal and the characters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialHelpTests : SceneTest
{
	Transform root;

	/// <summary>The piece kinds (plain, horizontal, vertical, bomb, five) and the effects, then the HelpManager.</summary>
	HelpManager Build()
	{
		// The panel is built inactive and activated only once all five definitions and the effects
		// are set.
		GameObject gm = Make("GameManagerPanel", null, false);
		string[] names = { "Piece", "HPiece", "VPiece", "Bomb", "Five" };
		PieceDefinition[] defs = new PieceDefinition[5];
		for (int i = 0; i < 5; i++)
		{
			// Index 4 is SpecialFive, which makes the cast below valid; it also needs its
			// FivepowerAnim.
			defs[i] = i == 4 ? gm.AddComponent<SpecialFive>() : gm.AddComponent<PieceDefinition>();
			defs[i].skin = new[] { Make(names[i]) };
		}
		((SpecialFive)defs[4]).FivepowerAnim = Make("FiveAnim");
		CustomAnimations ca = gm.AddComponent<CustomAnimations>();
		ca.PieceDestroyEffect = Make("Clear");
		ca.horizontalAnim = Make("ArrowH");
		ca.verticalAnim = Make("ArrowV");
		ca.bombAnim = Make("Blast");
		gm.SetActive(true);
		GameObject ho = Make("HelpManager", null, false);
		HelpManager hm = ho.AddComponent<HelpManager>();
		hm.PiecesTypes = defs;
		ho.SetActive(true);
		// root is the HelpManager's transform: Demo puts demos under it, Count searches from it,
		// and the help-list test reads its children.
		root = ho.transform;
		return hm;
	}

	Help Demo(HelpOf type, int k = 0)
	{
		// Each demo object stays inactive until HelpType is set, so its Awake sees the type; k
		// keeps the names distinct.
		GameObject go = Make("Help" + k, root, false);
		Help h = go.AddComponent<Help>();
		h.HelpType = type;
		go.SetActive(true);
		return h;
	}

	int Count(string name, Transform t = null)
	{
		// Counts active objects named name + "(Clone)" anywhere in the tree under t, e.g. one
		// "Clear(Clone)" for each live destroy effect.
		t = t ?? root;
		int n = t.name == name + "(Clone)" && t.gameObject.activeInHierarchy ? 1 : 0;
		foreach (Transform c in t)
			n += Count(name, c);
		return n;
	}

	static List<Transform> Pieces(Help h)
	{
		// A demo keeps its pieces under its first child, and only the active ones are returned.
		List<Transform> l = new List<Transform>();
		foreach (Transform c in h.transform.GetChild(0))
			if (c.gameObject.activeSelf)
				l.Add(c);
		return l;
	}

	[Fact]
	public void DemoMovesItsPieceIntoTheLineClearsItAndReplays()
	{
		Build();
		Help h = Demo(HelpOf.THREE_MATCH);
		EngineHost.Step();
		List<Transform> p = Pieces(h);
		// rows reads the list p taken at the start rather than a new Pieces call, so it follows
		// the same transforms after they are hidden: the 3 pieces start on 2 rows, one moves into
		// the line (1 row), all clear with 3 effects, and after 1 s the same pieces are back on 2
		// rows.
		System.Func<int> rows = () => p.Select(t => t.localPosition.y).Distinct().Count();
		Assert.Equal(3, p.Count);
		Assert.Equal(2, rows());
		EngineHost.Run(0.55f);
		Assert.Empty(Pieces(h));
		Assert.Equal(1, rows());
		Assert.Equal(3, Count("Clear"));
		EngineHost.Run(1f);
		Assert.Equal(3, Pieces(h).Count);
		Assert.Equal(2, rows());
		EngineHost.Run(0.6f);
		// Count sees only active clones, so 3 again means the first round's effects are gone by
		// then.
		Assert.Equal(3, Count("Clear"));
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// perDemo is the number of effect clones one demo of that type has alive at its peak.
	/// </summary>
	[Theory]
	[InlineData(HelpOf.THREE_MATCH, "Clear", 3)]
	[InlineData(HelpOf.HORIZONTAL, "Clear", 4)]
	[InlineData(HelpOf.VERTICAL, "Clear", 4)]
	[InlineData(HelpOf.T_SHAPE, "Clear", 5)]
	[InlineData(HelpOf.L_SHAPE, "Clear", 5)]
	[InlineData(HelpOf.FIVEPOWER, "Clear", 5)]
	[InlineData(HelpOf.HORIZONTAL_USE, "ArrowH", 1)]
	[InlineData(HelpOf.VERTICAL_USE, "ArrowV", 1)]
	[InlineData(HelpOf.TORL_USE, "Blast", 1)]
	[InlineData(HelpOf.FIVEPOWER_USE, "Clear", 5)]
	[InlineData(HelpOf.HORIZ_VERT_MERGE, "ArrowV", 1)]
	[InlineData(HelpOf.HORIZ_T_MERGE, "ArrowH", 3)]
	[InlineData(HelpOf.VERT_T_MERGE, "ArrowV", 3)]
	[InlineData(HelpOf.FIVE_H_MERGE, "ArrowH", 5)]
	[InlineData(HelpOf.FIVE_V_MERGE, "ArrowV", 5)]
	[InlineData(HelpOf.FIVE_T_MERGE, "Blast", 5)]
	public void EachDemoStaysOnTheGridAndEndsInItsEffect(HelpOf type, string effect, int perDemo)
	{
		Build();
		List<Help> demos = new List<Help>();
		// Eight demos run at once, and each must keep its pieces on whole-number cells with x from
		// 0 to 4 and y from 0 to 3, never two on one cell.
		for (int k = 0; k < 8; k++)
			demos.Add(Demo(type, k));
		EngineHost.Step();
		foreach (Help h in demos)
		{
			HashSet<Vector3> cells = new HashSet<Vector3>();
			foreach (Transform t in Pieces(h))
			{
				Vector3 v = t.localPosition;
				Assert.InRange(v.x, 0f, 4f);
				Assert.InRange(v.y, 0f, 3f);
				Assert.Equal(System.MathF.Round(v.x), v.x);
				Assert.Equal(System.MathF.Round(v.y), v.y);
				Assert.True(cells.Add(v), type + " puts two pieces on " + v);
			}
		}
		int most = 0;
		// Sampling every 0.1 s for 3.2 s keeps the largest count seen; with 8 demos, T_SHAPE must
		// reach 5 × 8 = 40 Clear clones at the same time.
		for (int i = 0; i < 32; i++)
		{
			EngineHost.Run(0.1f);
			most = Mathf.Max(most, Count(effect));
		}
		Assert.Equal(perDemo * demos.Count, most);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void InGameTheEffectsFlyThroughCustomAnimations()
	{
		// In the InGame scene the arrow effect is made at the scene root with a null parent, and
		// it is gone 1.8 s after the demo starts.
		EngineHost.LoadScene("InGame");
		Build();
		Demo(HelpOf.HORIZ_VERT_MERGE);
		EngineHost.Run(0.6f);
		Assert.Null(GameObject.Find("ArrowH(Clone)").transform.parent);
		Assert.NotNull(GameObject.Find("ArrowV(Clone)"));
		EngineHost.Run(1.2f);
		Assert.Null(GameObject.Find("ArrowH(Clone)"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HelpListPlaysInTurnAndTheBackKeyClosesIt()
	{
		HelpManager hm = Build();
		// "1#2#7" is a '#'-separated list; the test expects 1, 2 and 7 to play THREE_MATCH,
		// HORIZONTAL and HORIZONTAL_USE in turn, each as root's only child, after which isShowing
		// is false and root is empty.
		hm.StartHelp("1#2#7", true);
		EngineHost.Step();
		Assert.True(HelpManager.isShowing);
		Assert.Equal("Help_THREE_MATCH", root.GetChild(0).name);
		EngineHost.Run(4.5f);
		Assert.Equal("Help_HORIZONTAL", root.GetChild(0).name);
		EngineHost.Run(1.6f);
		Assert.Equal("Help_HORIZONTAL_USE", root.GetChild(0).name);
		EngineHost.Run(1.6f);
		Assert.False(HelpManager.isShowing);
		Assert.Equal(0, root.childCount);

		// A second list can be ended early: calling checkBackButton 0.1 s in stops it and removes
		// its demo.
		hm.StartHelp("9", true);
		EngineHost.Run(0.1f);
		hm.checkBackButton();
		EngineHost.Step();
		Assert.False(HelpManager.isShowing);
		Assert.Equal(0, root.childCount);
		Assert.Empty(EngineHost.Errors);
	}
}

public class TutorialMessageTests : SceneTest
{
	/// <summary>
	/// Makes an RPlayer with PlayMusicDefault off; the message and target page tests both use it.
	/// </summary>
	internal static void Player()
	{
		GameObject rp = Make("RPlayer", null, false);
		rp.AddComponent<RPlayer>().PlayMusicDefault = false;
		rp.SetActive(true);
	}

	[Theory]
	[InlineData(1, -1, 0, false)]
	[InlineData(2, -1, 42, true)]
	[InlineData(3, -1, 7, true)]
	[InlineData(4, -1, 38, true)]
	[InlineData(5, -1, 12, true)]
	[InlineData(6, -1, -5, false)]
	[InlineData(6, 2, 26, true)]
	[InlineData(6, 5, 35, true)]
	public void LevelQueuesItsHelpMessage(int level, int showhelp, int message, bool shown)
	{
		// showhelp is overridden only when the data gives 0 or more; otherwise the level's parsed
		// value stays.
		MironoLevelParserXML.LoadLevel(level);
		if (showhelp >= 0)
			MironoLevelParserXML.currentLevelVo.showhelp = showhelp;
		LoadThisLevel.lvlnum = level;
		// -5 lies outside messageTexture's range of 0 to 42, so when level 6 keeps it, nothing was
		// queued; the box then stays hidden even though IsHelpShowing is still set.
		NewUserHelp.CurrenthelpNumber = -5;
		TargetBoard.IsHelpShowing = false;
		Player();
		Make("Buttons").AddComponent<ButtonsHandler>();
		GameObject go = Make("NewUserHelp", null, false);
		NewUserHelp help = go.AddComponent<NewUserHelp>();
		help.messagebox = Make("messagebox", go.transform, false);
		help.messagebox.AddComponent<SpriteRenderer>();
		help.okbtn = Make("okbtn", go.transform, false);
		help.okbtn.AddComponent<SpriteRenderer>();
		// The 43 sprites give every message number checked, up to 42, its own texture.
		help.messageTexture = Enumerable.Range(0, 43).Select(i => new Sprite()).ToArray();
		go.SetActive(true);
		EngineHost.Step();
		// Nothing shows right after Start; the message appears within 1.1 s.
		Assert.False(help.messagebox.activeSelf);
		EngineHost.Run(1.1f);
		Assert.Equal(message, NewUserHelp.CurrenthelpNumber);
		Assert.True(TargetBoard.IsHelpShowing);
		Assert.Equal(shown, help.messagebox.activeSelf);
		Assert.Equal(shown, help.okbtn.activeSelf);
		if (shown)
			Assert.Same(help.messageTexture[message], help.messagebox.GetComponent<SpriteRenderer>().sprite);
		if (level == 1)
		{
			// On level 1 the ok button takes sprite 25 and a zero scale.
			Assert.Same(help.messageTexture[25], help.okbtn.GetComponent<SpriteRenderer>().sprite);
			Assert.Equal(Vector3.zero, help.okbtn.transform.localScale);
		}
		// A tap dismisses the message and gives the level its buttons back.
		EngineHost.SetMouse(Vector3.zero, true);
		EngineHost.Step();
		Assert.False(help.messagebox.activeSelf);
		Assert.False(TargetBoard.IsHelpShowing);
		Assert.Empty(EngineHost.Errors);
	}
}

public class TutorialGoalTests : SceneTest
{
	[Theory]
	[InlineData(1, "Reach Goal 1000", -1)]
	[InlineData(2, "Fill the Cream", 4)]
	[InlineData(3, "Grab the Fruits", 0)]
	[InlineData(5, "Remove all Blocks", 6)]
	[InlineData(6, "Pick the Acorn", 1)]
	public void PreGameBoardShowsTheLevelsGoal(int level, string text, int img)
	{
		MironoLevelParserXML.LoadLevel(level);
		GameObject go = Make("PreGameBoard", null, false);
		PreGameBoard pb = go.AddComponent<PreGameBoard>();
		pb.Showimg = Make("Img", go.transform).AddComponent<SpriteRenderer>();
		pb.Showstring = Label("Goal", go.transform).GetComponent<TextMesh>();
		pb.AllImg = Enumerable.Range(0, 8).Select(i => new Sprite()).ToArray();
		// The goal text is checked straight after activation with no Step, so it must be set
		// during activation; an img of -1 means the level has no goal image and Showimg is hidden.
		go.SetActive(true);
		Assert.Equal(text, pb.Showstring.text);
		Assert.Equal(img >= 0, pb.Showimg.gameObject.activeSelf);
		if (img >= 0)
			Assert.Same(pb.AllImg[img], pb.Showimg.sprite);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// The Animator is added before T, so T's Awake, which runs at activation, can find it; the
	/// Animator is returned so its LastTrigger can be read.
	/// </summary>
	static Animator Anim<T>() where T : Component
	{
		GameObject go = Make(typeof(T).Name, null, false);
		Animator a = go.AddComponent<Animator>();
		go.AddComponent<T>();
		go.SetActive(true);
		return a;
	}

	/// <summary>
	/// A character starts inactive, and a glass shows the one it picks.
	/// </summary>
	static GameObject Character(string name, Transform parent)
	{
		GameObject c = Make(name, parent, false);
		c.AddComponent<Animator>();
		c.AddComponent<CharacterState>();
		return c;
	}

	[Fact]
	public void GlassesShowEachTargetWithItsCharacterWhoDrinksAndWalksAway()
	{
		EngineHost.LoadScene("InGame");
		GameObject panel = Make("GameManagerPanel", null, false);
		WinningConditions wc = panel.AddComponent<WinningConditions>();
		// With two target gems in a get-types game, the first two glasses show and the third is
		// hidden.
		wc.isGetTypesGame = true;
		wc.TargetRef.Add(Object.Instantiate(Make("Red_Gem")));
		wc.TargetRef.Add(Object.Instantiate(Make("Yellow_Gem")));
		panel.SetActive(true);
		GameObject all = Make("AllGlasses", null, false);
		AllGlasses ag = all.AddComponent<AllGlasses>();
		ag.allGlasses = new GameObject[3];
		ActiveJuiceGlass[] glasses = new ActiveJuiceGlass[3];
		for (int g = 0; g < 3; g++)
		{
			GameObject go = ag.allGlasses[g] = Make("Glass" + g, all.transform);
			ActiveJuiceGlass j = glasses[g] = go.AddComponent<ActiveJuiceGlass>();
			j.currentId = g;
			Transform cup = Make("Cup", go.transform).transform;
			j.allTypes = new GameObject[6];
			for (int i = 0; i < 6; i++)
				j.allTypes[i] = Make("Type" + i, cup);
			Make("Juice", go.transform).AddComponent<JuiceGlass>();
			j.characters = new[] { Character("Boy", go.transform), Character("Girl", go.transform), Character("Kid", go.transform) };
		}
		all.SetActive(true);
		EngineHost.Run(1.1f);
		Assert.True(all.activeSelf);
		Assert.Equal(6.45f, all.transform.localPosition.x, 3);
		Assert.False(ag.allGlasses[2].activeSelf);
		// Glass 0 shows type 5 and glass 1 shows type 3, one type each, with JuiceGlass ids 3 and
		// 1 and characters 0 and 1.
		Assert.True(glasses[0].allTypes[5].activeSelf);
		Assert.True(glasses[1].allTypes[3].activeSelf);
		Assert.Equal(1, glasses[0].allTypes.Count(t => t.activeSelf));
		Assert.Equal(1, glasses[1].allTypes.Count(t => t.activeSelf));
		Assert.Equal(3, ag.allGlasses[0].GetComponentInChildren<JuiceGlass>().currentObjId);
		Assert.Equal(1, ag.allGlasses[1].GetComponentInChildren<JuiceGlass>().currentObjId);
		Assert.Same(glasses[0].characters[0], glasses[0].currentCharacter);
		Assert.Same(glasses[1].characters[1], glasses[1].currentCharacter);
		Assert.False(glasses[1].characters[0].activeSelf);

		Animator anim = glasses[0].currentCharacter.GetComponent<Animator>();
		CharacterState cs = glasses[0].currentCharacter.GetComponent<CharacterState>();
		// The character goes through a sequence: a happy trigger, then Drink, then walk about 4.2
		// s later, and it is still walking and moving 3.5 s after that.
		cs.HappyAnim();
		Assert.StartsWith("happy", anim.LastTrigger);
		cs.DrinkJuice();
		Assert.Equal("Drink", anim.LastTrigger);
		EngineHost.Run(4.2f);
		Assert.Equal("walk", anim.LastTrigger);
		Vector3 at = cs.transform.position;
		EngineHost.Run(3.5f);
		Assert.NotEqual(at, cs.transform.position);
		Assert.Equal("walk", anim.LastTrigger);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void OtherCharactersSetTheirTriggers()
	{
		// Each object is made through Anim, so the component shares its Animator and its triggers
		// show in LastTrigger.
		Animator sa = Anim<CharacterStateScoreLevel>(), ca = Anim<CharacterState>(), ba = Anim<Boy_Char_Controller>(), ga = Anim<BoyAndGirlController>();
		CharacterStateScoreLevel sc = sa.GetComponent<CharacterStateScoreLevel>();
		Transform s = sa.transform;
		WillycharAnim willy = Make("Willy").AddComponent<WillycharAnim>();
		EngineHost.Step();

		sc.HappyAnim();
		Assert.Contains(sa.LastTrigger, new[] { "happy1", "happy2", "happy3" });
		sc.Celebrate();
		Assert.Equal("walk", sa.LastTrigger);
		Vector3 at = s.position;
		EngineHost.Run(3.5f);
		Assert.NotEqual(at, s.position);
		// The lone CharacterState has set an idle trigger by then.
		Assert.StartsWith("idle", ca.LastTrigger);

		Boy_Char_Controller.obj.ShowBoyAnimation("Hello");
		Assert.Equal("Hello", ba.LastTrigger);
		// With true, the boy plays one of five triggers instead of the name passed in.
		Boy_Char_Controller.obj.ShowBoyAnimation("Anim", true);
		Assert.Contains(ba.LastTrigger, new[] { "Thinking", "HappyDance2", "Hello", "HappyDance", "Clap" });
		willy.isFoxLevel = true;
		// LastTrigger is cleared so that the null afterwards shows no trigger was set on a fox
		// level.
		ba.LastTrigger = null;
		Boy_Char_Controller.obj.ShowBoyAnimation("Hello");
		Assert.Null(ba.LastTrigger);

		BoyAndGirlController.obj.ShowHappyAnim();
		Assert.Equal("HappyAnim", ga.LastTrigger);
		BoyAndGirlController.obj.ShowSadAnim();
		Assert.Equal("SadAnim", ga.LastTrigger);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TargetPageClosesWithTheBackKey()
	{
		Make("gameConfigs").AddComponent<gameConfigs>();
		TutorialMessageTests.Player();
		Make("LController").AddComponent<LController>();
		Backdrop();
		GameObject tbo = Make("TargetBoard", null, false);
		TargetBoard tb = tbo.AddComponent<TargetBoard>();
		tb.BlackImage = Make("BlackImage", tbo.transform, false);
		// The target page has no buttons, and its close button "TR_Close" gets onMouseDownFun.
		tb.LS_TargetBoard = Make("LS_TargetBoard", tbo.transform, false).AddComponent<TargetPage>();
		tb.LS_TargetBoard.btns = new GameObject[0];
		GameObject page = tb.LS_TargetBoard.gameObject;
		Make("TR_Close", page.transform).AddComponent<onMouseDownFun>();
		page.SetActive(true);
		tbo.SetActive(true);
		// The page starts active, and the board hides it at Start.
		EngineHost.Step();
		Assert.False(page.activeSelf);

		// ShowElements(3) opens the page within 1 s, sets LoadThisLevel.isShowing and disables map
		// input; the back key, pressed for one Step as in Back, reverses all three and also hides
		// the backdrop.
		tb.ShowElements(3);
		EngineHost.Run(1f);
		Assert.True(page.activeSelf);
		Assert.True(LoadThisLevel.isShowing);
		Assert.False(LController.isEnabled);
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.Step();
		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.Run(1f);
		Assert.False(page.activeSelf);
		Assert.False(tb.BlackImage.activeSelf);
		Assert.False(LoadThisLevel.isShowing);
		Assert.True(LController.isEnabled);
		Assert.Empty(EngineHost.Errors);
	}
}

// Playing the board (drags, lines, refills, guards, the character piece, combos, shuffle, borders, flights).
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives a GameManager board through simulated pointer messages and checks the slots, score, move
/// count and piece positions that follow. Scene builds the panel and resets shared static flags.
/// Pattern lays a board with no line, and Set then plants slot 9 on chosen cells so that one Drag
/// completes exactly one line. Move repeats that one-line setup so tests can play several turns in
/// a row, and the character piece is carried between turns because Pattern skips its cell.
/// </summary>
public class BoardTests : SceneTest
{
	GameManager gm;
	WinningConditions wc;
	Dallelix_charpiece chr;

	// The InGame scene's GameManagerPanel; the board is then set to slot (x + 2y) % 5, which has no line.
	void Scene(int w = 5, int h = 5, int colors = 5)
	{
		// These fields are static, so values left by an earlier test would carry into this one;
		// free switching off and three of every pack give each test the same starting stock.
		ExtraPack.Switchfreely = false;
		ExtraPack.powerPacks = new int[] { 3, 3, 3, 3, 3, 3, 3, 3 };
		Extrapack_btns.selectedPowerIs = "None";
		PieceTracker.isBeingDragged = false;
		Dallelix_charpiece.Charcheckgotofail = true;
		GameObject go = Make("GameManagerPanel", null, false);
		gm = go.AddComponent<GameManager>();
		gm.boardWidth = w;
		gm.boardHeight = h;
		gm.colorCount = colors;
		wc = go.AddComponent<WinningConditions>();
		go.AddComponent<AudioPlayer>();
		go.AddComponent<PieceDefinition>();
		chr = go.AddComponent<Dallelix_charpiece>();
		chr.isDestructible = false;
		go.SetActive(true);
		// One frame lets the new GameManager fill gm.board, which Pattern reads right after.
		EngineHost.Step();
		Pattern();
	}

	void Pattern()
	{
		// Worked example: cell (3,1) gets (3 + 2) % 5 = 0. Neighbours along a row differ by 1 and
		// along a column by 2 mod 5, so no two adjacent cells ever share a slot.
		foreach (Board b in gm.board)
			if (b.pd != chr)
				b.piece.slotNum = (b.arrayRef[0] + 2 * b.arrayRef[1]) % 5;
	}

	void Set(int slot, params int[] xy)
	{
		// Coordinates come as x,y pairs. Pattern never produces slot 9, so planted cells can match
		// only each other.
		for (int i = 0; i < xy.Length; i += 2)
			gm.board[xy[i], xy[i + 1]].piece.slotNum = slot;
	}

	GameObject Tile(int x, int y) { return gm.board[x, y].piece.thisPiece; }

	/// <summary>
	/// The 2D array is enumerated with the first index outermost, which gives a fixed order for
	/// comparing boards before and after.
	/// </summary>
	string Slots() { return string.Join(",", gm.board.Cast<Board>().Select(b => b.piece.slotNum)); }

	// Press on one tile, the pointer enters the others, release.
	void Drag(params int[] xy)
	{
		GameObject from = Tile(xy[0], xy[1]);
		// Press and release both go to the first tile, as in a real gesture, while the tiles in
		// between only receive OnMouseEnter.
		from.SendMessage("OnMouseDown");
		for (int i = 2; i < xy.Length; i += 2)
			Tile(xy[i], xy[i + 1]).SendMessage("OnMouseEnter");
		from.SendMessage("OnMouseUp");
	}

	// A move that makes a line of three in the bottom row.
	void Move()
	{
		Pattern();
		// Slot 9 goes on (0,0), (1,0) and (2,1), so swapping (2,1) down into (2,0) makes the
		// bottom row start 9,9,9.
		Set(9, 0, 0, 1, 0, 2, 1);
		Drag(2, 1, 2, 0);
	}

	[Fact]
	public void DragMakingALineClearsScoresAndRefills()
	{
		Scene();
		Set(9, 0, 0, 1, 0, 2, 1);
		GameObject moved = Tile(2, 1);
		Drag(2, 1, 2, 0);
		EngineHost.Step();
		Assert.Empty(EngineHost.Errors);
		// A destroyed Unity object compares equal to null, so this shows the moved tile was
		// cleared.
		Assert.True(moved == null);
		Assert.DoesNotContain(gm.board.Cast<Board>(), b => b.piece == null || b.piece.slotNum == 9);
		// Three cleared tiles score at least 30, and the one accepted drag costs exactly one move.
		Assert.True(wc.score >= 30);
		Assert.Equal(19, wc.allowedMoves);
	}

	[Theory]
	[InlineData("diagonal then below")]
	[InlineData("no line")]
	[InlineData("paused")]
	[InlineData("no moves left")]
	public void RefusedDragLeavesTheBoard(string why)
	{
		Scene();
		Set(9, 0, 0, 1, 0, 2, 1);
		if (why == "paused")
			GameManager.gamePaused = true;
		if (why == "no moves left")
			wc.allowedMoves = 0;
		string before = Slots();
		int moves = wc.allowedMoves;
		// The pointer enters the diagonal tile (1,2) before (2,0). The whole drag is expected to
		// be refused, even though the later tile alone would make the line.
		if (why == "diagonal then below")
			Drag(2, 1, 1, 2, 2, 0);
		else if (why == "no line")
			Drag(4, 4, 3, 4);
		else
			Drag(2, 1, 2, 0);
		Assert.Empty(EngineHost.Errors);
		Assert.Equal(before, Slots());
		Assert.Equal(moves, wc.allowedMoves);
		Assert.Equal(0, wc.score);
	}

	[Fact]
	public void CharacterClimbsARowPerMoveAndEscapesFromTheTop()
	{
		Scene();
		gm.board[4, 2].piece.specialMe(chr);
		Move();
		Assert.Same(chr, gm.board[4, 3].pd);
		Assert.Equal(19, wc.allowedMoves);
		Move();
		Move();
		Assert.Same(chr, gm.board[4, 4].pd);
		Assert.False(wc.DallelixCharEscaped);
		Move();
		// The escape plays out over time, so a second of play is needed before checking the escape
		// flag, the zero move count and game over.
		EngineHost.Run(1f);
		Assert.Empty(EngineHost.Errors);
		Assert.True(wc.DallelixCharEscaped);
		Assert.Equal(0, wc.allowedMoves);
		Assert.True(wc.isGameOver);
	}

	[Fact]
	public void CharacterStaysAfterTheLastMoveAndLeavesNoFreeSwap()
	{
		Scene();
		gm.board[4, 2].piece.specialMe(chr);
		wc.allowedMoves = 1;
		Move();
		Assert.Same(chr, gm.board[4, 2].pd);
		wc.allowedMoves = 5;
		Pattern();
		string before = Slots();
		Drag(1, 4, 0, 4);
		Assert.Equal(before, Slots());
		// Pack index 5 stays at 3, which shows that the refused drag used no free switch.
		Assert.Equal(3, ExtraPack.powerPacks[5]);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ClickedCharacterJoinsLines(bool clicked)
	{
		Scene();
		gm.board[2, 1].piece.specialMe(chr);
		Set(9, 0, 0, 1, 0, 2, 1);
		int was = GSConfig.objCollectList[16];
		// Clicking the character first makes the drag carry it out of (2,1) and adds one to
		// collected-object entry 16. Without the click it stays in place and the stored count
		// reads 0.
		if (clicked)
			EngineHost.Click(Tile(2, 1));
		Drag(2, 1, 2, 0);
		Assert.Empty(EngineHost.Errors);
		Assert.Equal(!clicked, gm.board[2, 1].pd == chr);
		Assert.Equal(clicked ? was + 1 : 0, PlayerPrefsX.GetIntArray("objCollectedCount", 0, 20)[16]);
	}

	[Theory]
	[InlineData(1, 20, 0, 1000)]
	[InlineData(4, 0, 90, 2500)]
	public void PlayedLevelSetsItsMovesTimeAndScore(int level, int moves, int time, int score)
	{
		MironoLevelParserXML.LoadLevel(level);
		Scene();
		Assert.Equal(moves, wc.allowedMoves);
		Assert.Equal(time, wc.TimeGiven);
		Assert.Equal(score, wc.scoreToReach);
		Assert.True(wc.CanMakeMove());
	}

	[Theory]
	[InlineData(4, "0")]
	[InlineData(5, "4")]
	[InlineData(6, "")]
	[InlineData(7, "23")]
	public void LongLineShowsItsComboPicture(int length, string skins)
	{
		GameObject rp = Make("RPlayer", null, false);
		rp.AddComponent<RPlayer>().PlayMusicDefault = false;
		rp.SetActive(true);
		ComboPopUp.IsColorBombUsed = false;
		ComboPopUp cp = Make("ComboPopUp").AddComponent<ComboPopUp>();
		cp.skin = Enumerable.Range(0, 5).Select(i => Make("Skin" + i)).ToArray();
		Scene(7);
		// Row 0 gets slot 9 from x = 0 to length - 1, except x = 3, which is raised to (3,1).
		// Dragging it down completes a line of exactly that length.
		for (int x = 0; x < length; x++)
			Set(9, x, x == 3 ? 1 : 0);
		Drag(3, 1, 3, 0);
		EngineHost.Step();
		string shown = string.Concat(Enumerable.Range(0, 5).Where(i => GameObject.Find("Skin" + i + "(Clone)")));
		Assert.Empty(EngineHost.Errors);
		// The test passes if the exact set of pictures is shown or a single picture from the
		// expected set is shown. For example, length 7 accepts 23, 2 or 3, and length 6 must show
		// none.
		Assert.True(shown == skins || (shown.Length == 1 && skins.Contains(shown)), shown);
	}

	[Fact]
	public void BoardWithNoMoveShufflesWithItsAnimationAndRefusesDrags()
	{
		GameObject sh = Make("Shuffle", null, false);
		sh.AddComponent<SpriteRenderer>();
		sh.AddComponent<ShuffleAnimation>();
		sh.transform.localScale = Vector3.one * 2;
		sh.SetActive(true);
		Scene(3, 3, 50);
		Set(9, 0, 0, 1, 0, 2, 1);
		Drag(2, 1, 2, 0);
		Set(7, 0, 2, 1, 2, 2, 1);
		string before = Slots();
		Drag(2, 1, 2, 2);
		Assert.Equal(before, Slots());
		EngineHost.Run(1.1f);
		Assert.False(Board.IsShuffling);
		// The shuffle flag has cleared by 1.1 s while the picture still has its full scale of 2.
		// It only reaches scale 0 after 2.5 s more.
		Assert.Equal(2f, sh.transform.localScale.x, 2);
		EngineHost.Run(2.5f);
		Assert.Equal(0f, sh.transform.localScale.x, 2);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BorderHidesItsPartsUnderTheBoardAndSkinsItsBox()
	{
		Scene();
		GameObject cell = Make("Cell", null, false);
		string[] parts = { "BORDER_top_left", "BORDER_top_right", "BORDER_bottom_left", "BORDER_bottom_right", "Border_top", "Border_right", "Border_down", "Border_left", "Border" };
		foreach (string p in parts)
			Make(p, cell.transform);
		Sprite[] sprites = { new Sprite(), new Sprite() };
		GameObject box = cell.transform.FindChild("Border").gameObject;
		box.AddComponent<SpriteRenderer>();
		box.AddComponent<BoarderPannel>().pannels = sprites;
		PetAnimation.PanelIndex = 1;
		cell.AddComponent<BorderController>();
		cell.SetActive(true);
		EngineHost.Step();
		Assert.Empty(EngineHost.Errors);
		Assert.Same(gm.transform, cell.transform.parent);
		Assert.All(parts, p => Assert.False(cell.transform.FindChild(p).gameObject.activeSelf));
		Assert.Same(sprites[1], box.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void PerabolicFlightEndsAtTheTargetAndGameManagerHidesIt()
	{
		Scene();
		GameObject fly = Make("Fly");
		fly.transform.position = new Vector3(-2, 0, 0);
		PerabolicPath.FollowTarget(fly, MovePath.Perabolic, new Vector3(3, 4, 0), 1f, Vector3.one, null);
		EngineHost.Run(0.5f);
		Assert.True(fly.activeSelf);
		EngineHost.Run(1f);
		Assert.Empty(EngineHost.Errors);
		Assert.False(fly.activeSelf);
		// After landing, the object is hidden and its z is set to -1, not the 0 it was aimed at.
		Assert.Equal(new Vector3(3, 4, -1), fly.transform.position);
	}
}

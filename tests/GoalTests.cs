// The level's goal (targets, treasures, characters) and the boosters chosen before it reach the board.
using System.Linq;
using UnityEngine;
using Xunit;

public class GoalTests : MapScene
{
	/// <summary>
	/// Set by InGame each time the level scene is built.
	/// </summary>
	GameManager gm;
	WinningConditions wc;
	GameObject glasses;
	ActiveJuiceGlass[] glass = new ActiveJuiceGlass[2];

	// The InGame scene: a 7 x 7 board of five gems with the game's piece kinds, and two glasses.
	void InGame()
	{
		GameObject go = Make("GameManagerPanel", null, false);
		gm = go.AddComponent<GameManager>();
		gm.boardWidth = gm.boardHeight = 7;
		wc = go.AddComponent<WinningConditions>();
		go.AddComponent<AudioPlayer>();
		GameObject gems = Make("Gems", null, false);
		go.AddComponent<PieceDefinition>().skin = new[] { "White", "Yellow", "Black", "Red", "Orange" }.Select(c => Make(c + "_Gem", gems.transform)).ToArray();
		go.AddComponent<SpecialFive>();
		go.AddComponent<VerticalPiece>();
		go.AddComponent<HorizontalPiece>();
		go.AddComponent<TreasurePiece>();
		go.AddComponent<TreasurePieceSecond>();
		go.AddComponent<Dallelix_charpiece>().isDestructible = false;
		go.SetActive(true);
		glasses = Make("AllGlasses", null, false);
		AllGlasses ag = glasses.AddComponent<AllGlasses>();
		ag.allGlasses = new GameObject[2];
		for (int g = 0; g < 2; g++)
		{
			GameObject gl = ag.allGlasses[g] = Make("Glass" + g, glasses.transform);
			glass[g] = gl.AddComponent<ActiveJuiceGlass>();
			// Each glass has six type children; level 3 is expected to show Type0 in glass 0 and
			// Type3 in glass 1.
			glass[g].currentId = g;
			glass[g].allTypes = Enumerable.Range(0, 6).Select(i => Make("Type" + i, gl.transform)).ToArray();
			glass[g].characters = new[] { Make("Kid", gl.transform, false) };
			Make("Juice", gl.transform).AddComponent<JuiceGlass>();
		}
		glasses.SetActive(true);
	}

	// From the map: the level's button, then "TR_Play".
	void Play(int level)
	{
		Click(Button(level).gameObject, 0.5f);
		// Set before TR_Play is clicked, since that click loads the level scene and InGame builds
		// it.
		EngineHost.SceneBuilder = s => InGame();
		Click(GameObject.Find("TR_Play"), 1.5f);
	}

	/// <summary>
	/// xy holds x, y pairs; each piece gets the slot and specialMe with its own definition. An odd
	/// count throws on the missing y.
	/// </summary>
	void Set(int slot, params int[] xy)
	{
		for (int i = 0; i < xy.Length; i += 2)
		{
			GamePiece p = gm.board[xy[i], xy[i + 1]].piece;
			p.slotNum = slot;
			p.specialMe(p.pd);
		}
	}

	// Plain pieces get slot (x + 2y) % 5, which has no line; a drag makes a row of three of slot at row y from column x,
	// then the board may shuffle for a second.
	void Line(int slot, int x, int y)
	{
		// Only plain pieces are repainted. At (3,1) the slot is (3 + 2) % 5 = 0; along a row slots
		// step by 1 and up a column by 2, so three in a line are never equal.
		foreach (Board b in gm.board)
			if (b.pd == gm.pieceTypes[0])
				Set((b.arrayRef[0] + 2 * b.arrayRef[1]) % 5, b.arrayRef);
		// Two pieces at (x, y) and (x+1, y), the third at (x+2, y+1), one row off the line.
		Set(slot, x, y, x + 1, y, x + 2, y + 1);
		GameObject from = gm.board[x + 2, y + 1].piece.thisPiece;
		// The drag as a piece receives it: press on the third piece, enter its neighbour at (x+2,
		// y), release; this completes the row.
		from.SendMessage("OnMouseDown");
		gm.board[x + 2, y].piece.thisPiece.SendMessage("OnMouseEnter");
		from.SendMessage("OnMouseUp");
		// 1.1 s for the match, the refill and any shuffle.
		EngineHost.Run(1.1f);
	}

	[Fact]
	public void CollectLevelShowsItsGlassesAndIsWonOnlyWhenBothTargetsAreCollected()
	{
		Build(6, 6, 6);
		Play(3);
		Assert.True(glasses.activeSelf);
		Assert.True(glass[0].allTypes[0].activeSelf);
		Assert.True(glass[1].allTypes[3].activeSelf);
		Assert.Equal(1, glass[1].GetComponentInChildren<JuiceGlass>().currentObjId);
		for (int slot = 0; slot < 2; slot++)
		{
			Assert.False(wc.isGameOver);
			// At most five lines per target, fewer once TargetCount for that slot reaches 0.
			for (int m = 0; m < 5 && wc.TargetCount[slot] > 0; m++)
				Line(slot, 0, 0);
			EngineHost.Run(1f);
		}
		Assert.True(wc.isGameOver);
		Assert.False(WinningConditions.isoutofMovesAndTime);
		// Won below scoreToReach, so the win here comes from the targets alone.
		Assert.True(wc.score < wc.scoreToReach);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TreasureLevelHasItsTreasuresAndIsWonOnlyWhenBothAreOut()
	{
		Build(6, 6, 6);
		Play(6);
		// Two treasures, in columns 1 and 5 of row 6.
		Assert.Equal(new[] { 1, 5 }, wc.treasureList.Select(t => t.master.arrayRef[0]).OrderBy(x => x));
		Assert.All(wc.treasureList, t => Assert.Equal(6, t.master.arrayRef[1]));
		for (int n = 1; n <= 2; n++)
		{
			Assert.False(wc.isGameOver);
			GamePiece t = wc.treasureList[0];
			// A row of three right beneath the treasure: it falls a row, and at the bottom row it is out.
			for (int m = 0; m < 7 && wc.treasureList.Contains(t); m++)
				Line(9, t.master.arrayRef[0] - 1, t.master.arrayRef[1] - 1);
			EngineHost.Run(1f);
			Assert.Equal(n, wc.treasuresCollected);
		}
		Assert.True(wc.isGameOver);
		Assert.False(WinningConditions.isoutofMovesAndTime);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LevelWithACharCountHasItsCharacter()
	{
		Build(6, 6, 6);
		Play(4);
		// The character stands at column 3 of row 0 and is the only one on the board.
		Assert.IsType<Dallelix_charpiece>(gm.board[3, 0].pd);
		Assert.Equal(1, gm.board.Cast<Board>().Count(b => b.pd is Dallelix_charpiece));
		Assert.Single(wc.CharList);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ColourBombChosenBeforeTheLevelIsOnTheBoardAndSpent()
	{
		// Two colour bombs in stock; after choosing one and playing, one SpecialFive is on the
		// board, the stock is saved as 1 and the choice is cleared.
		StoreManager.SET_BOOSTER1(2);
		Build(6, 6, 6);
		GameObject sel = Make("Selected", null, false);
		SelectedBoosterAnim sa = sel.AddComponent<SelectedBoosterAnim>();
		sa.RightMark = Make("RightMark", sel.transform);
		sa.RightMark_H = Make("RightMark_H", sel.transform);
		sa.RightMark_V = Make("RightMark_V", sel.transform);
		sel.SetActive(true);
		BoosterPanel bp = Page<BoosterPanel>("BoosterPanel");
		bp.booster1 = Make("b1", bp.transform);
		bp.booster2 = Make("b2", bp.transform);
		bp.booster3 = Make("b3", bp.transform);
		bp.gameObject.SetActive(true);
		Btn("Plus", Make("ColorBomb", page.transform).transform);
		Click(Button(1).gameObject, 0.5f);
		Click(GameObject.Find("Plus"), 0.5f);
		Assert.Equal(1, StoreManager.isBooster1_selected);
		EngineHost.SceneBuilder = s => InGame();
		Click(GameObject.Find("TR_Play"), 1.5f);
		Assert.Equal(1, gm.board.Cast<Board>().Count(b => b.pd is SpecialFive));
		Assert.Equal(1, StoreManager.GET_BOOSTER1_SAVED());
		Assert.Equal(0, StoreManager.isBooster1_selected);
		Assert.Empty(EngineHost.Errors);
	}
}

/*
 * Runs a match-3 grid of Board cells whose GamePiece objects take their behaviour from
 * PieceDefinition components. A drag enters through draggedFromHere, which keeps a neighbour swap
 * only if it makes a line of three. clearMatches then removes lines through destroyBox, where
 * special pieces fire powers that may force-clear more boards via clearBoards. settle refills the
 * board and clears cascades, and stabilize then lets every piece react, shuffles when no move is
 * left and asks WinningConditions for the game state. The settling and stabilising flags keep
 * these calls from re-entering one another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Match-3 board: builds the cells, swaps neighbours, clears lines of three or more, refills and
/// tells the piece definitions when the board is stable. Row 0 is the bottom row.
/// </summary>
public class GameManager : MonoBehaviour
{
	public enum GameState { Playing }

	public static GameManager mee;
	public static bool gamePaused;

	public GameState gameState = GameState.Playing;
	public int boardWidth = 7, boardHeight = 7;
	public int colorCount = 5;
	public Board[,] board;
	public PieceDefinition[] pieceTypes;
	public GameObject selecetedcandyobj;
	public AudioPlayer audioScript;

	internal GamePiece lastDestroyed;
	WinningConditions wc;
	/// <summary>
	/// settling is raised while lines are cleared or refilled, so nested settle calls return at
	/// once. stabilising marks a running stabilize. playerMoved records a counted player swap for
	/// the next stabilize.
	/// </summary>
	bool settling, stabilising, playerMoved;

	void Awake()
	{
		mee = this;
		JMFUtils.gm = this;
		gamePaused = false;
		Board.IsShuffling = false;
	}

	void Start()
	{
		wc = GetComponent<WinningConditions>();
		if (!audioScript)
			audioScript = GetComponent<AudioPlayer>();
		if (pieceTypes == null || pieceTypes.Length == 0)
			pieceTypes = GetComponentsInChildren<PieceDefinition>();
		if (pieceTypes.Length == 0)
			pieceTypes = new PieceDefinition[] { gameObject.AddComponent<PieceDefinition>() };
		foreach (PieceDefinition pd in GetComponentsInChildren<PieceDefinition>())
			pd.gm = this;
		if (!selecetedcandyobj)
		{
			selecetedcandyobj = new GameObject("selecetedcandy");
			selecetedcandyobj.SetActive(false);
		}
		board = new Board[boardWidth, boardHeight];
		for (int x = 0; x < boardWidth; x++)
			for (int y = 0; y < boardHeight; y++)
				board[x, y] = new Board(this, x, y);
		foreach (Board b in board)
		{
			int[] r = b.arrayRef;
			int[,] dirs = { { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 } };
			for (int d = 0; d < 4; d++)
			{
				Board n = iBoard(new int[] { r[0] + dirs[d, 0], r[1] + dirs[d, 1] });
				if (n != null)
					b.allNeighbourBoards.Add(n);
			}
		}
		foreach (Board b in board)
		{
			int slot = Random.Range(0, colorCount);
			// foreach over a 2D array runs the last index fastest, so the cells left of and below
			// board[x, y] are already filled, and these are the only cells makesLine reads. After
			// ten tries the slot stays even if it still lines up.
			for (int t = 0; t < 10 && makesLine(b, slot); t++)
				slot = Random.Range(0, colorCount);
			makePiece(b, pieceTypes[0], slot);
		}
		// The level's treasures, characters and collect targets, then the boosters chosen before it.
		MironoLevelParserXML.LevelVo level = MironoLevelParserXML.currentLevelVo;
		if (level != null)
		{
			lay(GetComponentInChildren<TreasurePiece>(), level.treasuresCount[0], boardHeight - 1);
			lay(GetComponentInChildren<TreasurePieceSecond>(), level.treasuresCount[1], boardHeight - 2);
			lay(GetComponentInChildren<Dallelix_charpiece>(), level.CharCount, 0);
		}
		// One hidden piece with slot i is added per target index missing from TargetRef: one
		// reference and three targets add slots 1 and 2. Its master is board[0, 0], but it is
		// never stored in the board array, so it never matches.
		for (int i = wc.TargetRef.Count; i < wc.TargetCount.Length; i++)
		{
			GamePiece target = new GamePiece(board[0, 0], pieceTypes[0], i);
			target.spawn();
			target.thisPiece.SetActive(false);
			wc.TargetRef.Add(target.thisPiece);
		}
		WinningConditions.isGetTypesGame_Count = wc.TargetRef.Count;
		int[] chosen = { StoreManager.isBooster1_selected, StoreManager.isBooster2_selected, StoreManager.isBooster3_selected };
		PieceDefinition[] boosted = { SpecialFive.mee, VerticalPiece.mee, HorizontalPiece.mee };
		// A booster is laid only when it was selected and its stored Booster1 to Booster3 count is
		// above zero, and that count drops by one. The rows are 1, 2 and 3 on a 7-high board; the
		// modulo keeps them inside smaller boards.
		for (int i = 0; i < 3; i++)
			if (chosen[i] > 0 && boosted[i] && PlayerPrefs.GetInt("Booster" + (i + 1)) > 0)
			{
				PlayerPrefs.SetInt("Booster" + (i + 1), PlayerPrefs.GetInt("Booster" + (i + 1)) - 1);
				lay(boosted[i], 1, (1 + i) % boardHeight);
			}
		StoreManager.isBooster1_selected = StoreManager.isBooster2_selected = StoreManager.isBooster3_selected = 0;
	}

	/// <summary>Turns count pieces of the row, spread over its columns, into pieces of pd.</summary>
	void lay(PieceDefinition pd, int count, int row)
	{
		// The column is (2i+1)*width/(2*count) in integer division: width 7 gives column 3 for
		// count 1, and columns 1 and 5 for count 2. Count 0 never reaches the division, and a null
		// pd lays nothing.
		for (int i = 0; i < count && pd; i++)
			board[(2 * i + 1) * boardWidth / (2 * count), row].piece.specialMe(pd);
	}

	bool makesLine(Board b, int slot)
	{
		int x = b.arrayRef[0], y = b.arrayRef[1];
		return (x > 1 && board[x - 1, y].piece.slotNum == slot && board[x - 2, y].piece.slotNum == slot)
			|| (y > 1 && board[x, y - 1].piece.slotNum == slot && board[x, y - 2].piece.slotNum == slot);
	}

	public GamePiece makePiece(Board b, PieceDefinition pd, int slot)
	{
		b.piece = new GamePiece(b, pd, slot);
		b.piece.spawn();
		pd.onPieceCreated(b.piece);
		return b.piece;
	}

	public Board iBoard(int[] arrayRef)
	{
		if (arrayRef[0] < 0 || arrayRef[1] < 0 || arrayRef[0] >= boardWidth || arrayRef[1] >= boardHeight)
			return null;
		return board[arrayRef[0], arrayRef[1]];
	}

	bool canSwap(Board b)
	{
		return b != null && b.piece != null && !(b.pd is BlockerPiece) && b.panel.pnd == null;
	}

	void swap(Board a, Board b)
	{
		GamePiece p = a.piece;
		a.piece = b.piece;
		b.piece = p;
		a.piece.master = a;
		b.piece.master = b;
		a.piece.place();
		b.piece.place();
	}

	/// <summary>
	/// Swaps the pieces of two neighbouring boards. The swap stays when it makes a line (or when
	/// ExtraPack.Switchfreely is raised); otherwise it goes back.
	/// </summary>
	public void draggedFromHere(int[] from, int[] to)
	{
		// The flag is read and cleared before any early return, so any drag spends it, even one
		// refused below.
		bool free = ExtraPack.Switchfreely;
		ExtraPack.Switchfreely = false;
		if (Board.IsShuffling || gamePaused || !wc.CanMakeMove())
			return;
		Board a = iBoard(from), b = iBoard(to);
		if (!canSwap(a) || !canSwap(b) || !a.allNeighbourBoards.Contains(b))
			return;
		// True only for a swap made from inside stabilize, through an onBoardStabilize callback.
		// Such a swap costs no move and leaves playerMoved alone.
		bool charMove = stabilising;
		swap(a, b);
		if (!free && !matchAt(a) && !matchAt(b))
		{
			swap(a, b);
			return;
		}
		if (!charMove)
		{
			playerMoved = true;
			wc.allowedMoves--;
			if (free)
			{
				ExtraPack.powerPacks[5]--;
				StoreManager.saveBoosterArray(ExtraPack.powerPacks);
				if (ExtraPack.mee)
					ExtraPack.mee.updatePowerpackText();
				if (BoosterStrip.obj)
					Extrapack_btns.clearSelections();
			}
		}
		// Raised so that powers fired during clearMatches, which reach clearBoards and settle, do
		// not refill the board mid-clear; the single settle below refills afterwards.
		settling = true;
		clearMatches(a, b);
		settling = false;
		settle();
	}

	List<Board> line(Board b, int dx, int dy)
	{
		List<Board> l = new List<Board>();
		if (b.piece == null || !b.piece.pd.isDestructible)
			return l;
		l.Add(b);
		// Walks both ways until the grid ends or the slot changes. In a row A A B A A A, starting
		// at the fourth cell collects the last three.
		for (int s = -1; s <= 1; s += 2)
			for (int i = 1; ; i++)
			{
				Board n = iBoard(new int[] { b.arrayRef[0] + dx * i * s, b.arrayRef[1] + dy * i * s });
				if (n == null || n.piece == null || !n.piece.pd.isDestructible || n.piece.slotNum != b.piece.slotNum)
					break;
				l.Add(n);
			}
		return l;
	}

	bool matchAt(Board b)
	{
		return line(b, 1, 0).Count >= 3 || line(b, 0, 1).Count >= 3;
	}

	int clearMatches(Board o1, Board o2)
	{
		HashSet<Board> hit = new HashSet<Board>();
		int longest = 0;
		foreach (Board b in board)
			for (int d = 0; d < 2; d++)
			{
				List<Board> l = line(b, 1 - d, d);
				if (l.Count >= 3)
					hit.UnionWith(l);
				if (l.Count > longest)
					longest = l.Count;
			}
		if (hit.Count == 0)
			return 0;
		Dictionary<Board, PieceDefinition> make = new Dictionary<Board, PieceDefinition>();
		// Only the swapped boards (null in cascades) can be upgraded. The first pieceTypes entry
		// other than the current one whose matchConditions accept the row, column and two diagonal
		// lines wins, so array order sets priority; that board is spared and turned into it.
		foreach (Board o in new Board[] { o1, o2 })
			if (o != null && hit.Contains(o))
				foreach (PieceDefinition pd in pieceTypes)
					if (pd != o.pd && pd.matchConditions(o.arrayRef[0], o.arrayRef[1], line(o, 1, 0), line(o, 0, 1), line(o, 1, -1), line(o, 1, 1)))
					{
						make[o] = pd;
						break;
					}
		// A power fired by an earlier destroyBox may already have emptied a board, hence the null
		// checks here and below.
		foreach (Board b in hit)
			if (!make.ContainsKey(b) && b.piece != null)
				destroyBox(b, false, b.piece.pd.scorePerCube);
		foreach (KeyValuePair<Board, PieceDefinition> kv in make)
			if (kv.Key.piece != null)
				kv.Key.piece.specialMe(kv.Value);
		if (longest >= 4 && ComboPopUp.obj)
			ComboPopUp.obj.StartCoroutine(ComboPopUp.obj.displayCombo(longest));
		return hit.Count;
	}

	/// <summary>Removes the piece of a board, scores it, hits the panel and runs its power.</summary>
	public void destroyBox(Board b, bool force, int score)
	{
		GamePiece gp = b.piece;
		if (gp == null || (!force && !gp.pd.isDestructible))
			return;
		// The board is emptied before the callbacks, so a power that clears this board again (a
		// row power clears its own row) finds it empty and returns instead of recursing.
		b.piece = null;
		// A forced removal (booster, power) is hidden and goes later: the tapped tile's PieceTracker still Invokes.
		gp.thisPiece.SetActive(!force);
		Destroy(gp.thisPiece, force ? 3f : 0f);
		wc.pieceCleared(gp, score);
		b.panelHit();
		gp.pd.onPieceDestroyed(gp);
		if (gp.pd.isSpecial)
		{
			lastDestroyed = gp;
			gp.pd.performPower(b.arrayRef);
		}
	}

	/// <summary>The boards of a rectangle, clamped to the board.</summary>
	public List<Board> rect(int x0, int y0, int x1, int y1)
	{
		List<Board> l = new List<Board>();
		// Low bounds are raised to 0 and high ones are cut at the edge: rect(-1, 2, 9, 2) on a
		// 7-wide board gives x 0 to 6 on row 2. A reversed rectangle gives no boards.
		for (int x = System.Math.Max(x0, 0); x <= x1 && x < boardWidth; x++)
			for (int y = System.Math.Max(y0, 0); y <= y1 && y < boardHeight; y++)
				l.Add(board[x, y]);
		return l;
	}

	/// <summary>Destroys the pieces of these boards whatever they are, then the board settles.</summary>
	public void clearBoards(List<Board> boards)
	{
		// The previous value is restored, not cleared, so inside clearMatches settling stays
		// raised and the settle below returns at once.
		bool wasSettling = settling;
		settling = true;
		foreach (Board b in boards)
			if (b != null && b.piece != null)
				destroyBox(b, true, b.piece.pd.scorePerCube);
		settling = wasSettling;
		settle();
	}

	public void destroyInTime(Board b, float delay, int score, bool settleAfter)
	{
		StartCoroutine(destroyLater(b, delay, score, settleAfter));
	}

	IEnumerator destroyLater(Board b, float delay, int score, bool settleAfter)
	{
		yield return new WaitForSeconds(delay);
		destroyBox(b, true, score);
		if (settleAfter)
			settle();
	}

	/// <summary>Refills empty boards and clears new lines until none is left, then stabilises.</summary>
	public void settle()
	{
		if (settling)
			return;
		settling = true;
		for (int i = 0; i < 50; i++)
		{
			foreach (Board b in board)
				if (b.piece == null)
				{
					makePiece(b, pieceTypes[0], Random.Range(0, colorCount));
					// A treasure falls into the cells cleared right beneath it.
					Board up = b;
					// y rises within each column, so empty cells above b are still empty and the
					// scan passes them to the first piece. A treasure found there drops into b,
					// and the new piece takes its place.
					do
						up = iBoard(new int[] { up.arrayRef[0], up.arrayRef[1] + 1 });
					while (up != null && up.piece == null);
					if (up != null && up.piece.thisPiece.tag == "treasure")
						swap(b, up);
				}
			if (clearMatches(null, null) == 0)
				break;
		}
		settling = false;
		stabilize();
	}

	void stabilize()
	{
		if (stabilising)
			return;
		stabilising = true;
		bool moved = playerMoved;
		playerMoved = false;
		// Pieces are listed first because callbacks may move or destroy others; a piece whose
		// master no longer holds it is skipped.
		List<GamePiece> pieces = new List<GamePiece>();
		foreach (Board b in board)
			if (b.piece != null)
				pieces.Add(b.piece);
		foreach (GamePiece gp in pieces)
			if (gp.master.piece == gp)
			{
				// Assigned before every callback, so each one sees whether a player move led here,
				// whatever an earlier callback left in it.
				Dallelix_charpiece.switchChar = moved;
				gp.pd.onBoardStabilize(gp.master);
			}
		Dallelix_charpiece.switchChar = false;
		wc.callNewCharpiece = false;
		stabilising = false;
		// shuffle runs to its first yield, raising IsShuffling, and recolours only after a second,
		// so CheckGameState sees the board as it was before the shuffle.
		if (!hasMove())
			StartCoroutine(shuffle());
		wc.CheckGameState();
	}

	bool hasMove()
	{
		foreach (Board a in board)
			for (int d = 0; d < 2; d++)
			{
				Board b = iBoard(new int[] { a.arrayRef[0] + 1 - d, a.arrayRef[1] + d });
				if (!canSwap(a) || !canSwap(b))
					continue;
				swap(a, b);
				bool m = matchAt(a) || matchAt(b);
				swap(a, b);
				if (m)
					return true;
			}
		return false;
	}

	IEnumerator shuffle()
	{
		Board.IsShuffling = true;
		if (FindObjectOfType<ShuffleAnimation>())
			StartCoroutine(ShuffleAnimation.Instance.PlayAnim());
		yield return new WaitForSeconds(1f);
		// Runs up to 20 rounds while no move exists. Each basic piece gets a slot that forms no
		// line at its cell within ten tries, and special pieces keep theirs. After 20 rounds it
		// stops whether or not a move exists.
		for (int t = 0; t < 20 && !hasMove(); t++)
			foreach (Board b in board)
				if (b.piece != null && b.piece.pd == pieceTypes[0])
				{
					int slot = Random.Range(0, colorCount);
					for (int i = 0; i < 10 && matchAfter(b, slot); i++)
						slot = Random.Range(0, colorCount);
					b.piece.slotNum = slot;
					b.piece.specialMe(pieceTypes[0]);
				}
		Board.IsShuffling = false;
	}

	bool matchAfter(Board b, int slot)
	{
		int old = b.piece.slotNum;
		b.piece.slotNum = slot;
		bool m = matchAt(b);
		b.piece.slotNum = old;
		return m;
	}

	/// <summary>iTween oncomplete of PerabolicPath: the flown object has arrived.</summary>
	public void EndTweeen(GameObject obj)
	{
		if (obj)
			obj.SetActive(false);
	}
}

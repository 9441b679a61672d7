/*
 * Builds and loops short tutorial animations of piece matches on a grid of four rows and five
 * columns, with cells spaced by HelpManager.Instance.Distance. On Start, InstantiateHelp picks a
 * layout from HelpType: setDefaultValues chooses the row, column and offset piece, an
 * InstantiatePieces overload creates the pieces under a new parent, and a setPositionsAndScales
 * overload places them and tweens one piece into line with iTween. The tween's oncomplete
 * callback, tweenCompleted, starts a coroutine that hides the pieces and plays destroy or power
 * effects. makeGameObjectActive then either calls HideHelpPopup or disables and re-enables the
 * object. Re-enabling runs OnEnable, which replays the demo from stored state, so row, col,
 * randVal and the recorded position lists must persist between runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Help : MonoBehaviour
{
	/// <summary>
	/// HelpType selects the layout in InstantiateHelp, the effect in tweenCompleted and the ending
	/// in makeGameObjectActive.
	/// </summary>
	public HelpOf HelpType;
	/// <summary>
	/// SlotNum indexes the skin array of every HelpManager.Instance.PiecesTypes entry, so all
	/// pieces in one demo share a skin slot.
	/// </summary>
	public int SlotNum;
	/// <summary>
	/// row and col are the grid cell where the line forms, rows 0 to 3 and columns 0 to 4.
	/// Multiplying by HelpManager.Instance.Distance turns them into local positions, and they are
	/// also the tween targets.
	/// </summary>
	private int row;
	private int col;
	private int movePieceIndex;
	private int moveDirection;
	/// <summary>
	/// randVal is the index in pieces of the piece that starts one cell off the line and tweens
	/// into it. It is -1 for two-piece merge demos, which slide a piece instead.
	/// </summary>
	private int randVal;
	/// <summary>
	/// Stays false until a layout is built, so the OnEnable that Unity runs before Start leaves the
	/// empty lists alone.
	/// </summary>
	private bool isInstantiated;
	/// <summary>
	/// The demo's own pieces in creation order. For the power-use overload the last entry is the
	/// power piece, and for merges index 0 ends at the merge point.
	/// </summary>
	private List<GameObject> pieces = new List<GameObject>();
	/// <summary>
	/// Extra pieces scattered on the board that five-power demos hit with beams.
	/// </summary>
	private List<GameObject> tempPieces = new List<GameObject>();
	/// <summary>
	/// 0 or 1: which of the two merge pieces slides onto the other.
	/// </summary>
	private int powerMergePiece;
	private bool isPowerMerge;
	private bool isFivePowerMerge;
	private GameObject piecesParent;
	/// <summary>
	/// Records each piece's local start position in pieces order so the replay overload of
	/// setPositionsAndScales can restore it; piecesTempPositions does the same for tempPieces.
	/// </summary>
	private List<Vector3> piecesPositions = new List<Vector3>();
	private List<Vector3> piecesTempPositions = new List<Vector3>();
	/// <summary>
	/// When true the offset piece moves along y onto the line, when false along x. HORIZONTAL and
	/// L_SHAPE set it false before setDefaultValues reads it.
	/// </summary>
	private bool isVerticalTransition = true;
	/// <summary>
	/// One list per grid row holding occupied column numbers. It is filled only by the power-merge
	/// rowColAllignment, and only for five-power merges.
	/// </summary>
	private List<List<int>> occupiedPieces = new List<List<int>>();
	/// <summary>
	/// Collects beams and converted power pieces so one loop can destroy them together.
	/// </summary>
	private List<GameObject> fivePowerAnims = new List<GameObject>();

	// Default constructor
	public Help()
	{
		this.HelpType = HelpOf.THREE_MATCH;
		this.SlotNum = 0;
	}

	// Constructor with specific helpType param
	public Help(HelpOf helpType)
	{
		this.HelpType = helpType;
		this.SlotNum = 0;
	}

	// Constructor with specific helpType and slot params
	public Help(HelpOf helpType, int slotNo)
	{
		this.HelpType = helpType;
		this.SlotNum = slotNo;
	}

	// Use this for initialization
	void Start()
	{
		InstantiateHelp();
	}

	void OnEnable()
	{
		if (isInstantiated)
		{
			// Power-merge demos rebuild their row and slide one piece onto the other. Other demos
			// restore the positions recorded at creation, so the random choices made at creation
			// stay the same on every replay.
			if (!isPowerMerge)
				setPositionsAndScales(isVerticalTransition, true);
			else
				setPositionsAndScales(powerMergePiece);
		}
	}

	void OnDisable()
	{

	}

	// Call this method to instantiate each help model
	void InstantiateHelp()
	{
		// Flags are set before setDefaultValues because it reads isVerticalTransition and the
		// placement code reads isFivePowerMerge. InstantiateTempPieces comes after
		// InstantiatePieces, which creates piecesParent and fills occupiedPieces.
		switch (HelpType)
		{
			case HelpOf.THREE_MATCH:
				// Fixed row 2, column 1: the three pieces lie in columns 1 to 3 of row 2.
				setDefaultValues(3, false, 1, 2);
				InstantiatePieces(HelpManager.Instance.PiecesTypes[0].skin[SlotNum], 3);
				break;
			case HelpOf.HORIZONTAL:
				isVerticalTransition = false;
				// Builds a column of four at column 1, rows 0 to 3, with the offset piece sliding
				// in along x.
				setDefaultValues(4, false, 1, 0);
				InstantiatePieces(HelpManager.Instance.PiecesTypes[0].skin[SlotNum], 4);
				break;
			case HelpOf.VERTICAL:
				setDefaultValues(4);
				InstantiatePieces(HelpManager.Instance.PiecesTypes[0].skin[SlotNum], 4);
				break;
			case HelpOf.T_SHAPE:
				setDefaultValues(5);
				InstantiatePieces(HelpManager.Instance.PiecesTypes[0].skin[SlotNum], 5);
				break;
			case HelpOf.L_SHAPE:
				isVerticalTransition = false;
				setDefaultValues(5);
				InstantiatePieces(HelpManager.Instance.PiecesTypes[0].skin[SlotNum], 5);
				break;
			case HelpOf.FIVEPOWER:
				setDefaultValues(5);
				InstantiatePieces(HelpManager.Instance.PiecesTypes[0].skin[SlotNum], 5);
				break;
			case HelpOf.HORIZONTAL_USE:
				setDefaultValues(3, false, 1, 1);
				// The power piece is created last (index 2); the random randVal decides which of
				// the three starts off the line.
				InstantiatePieces(HelpManager.Instance.PiecesTypes[0].skin[SlotNum], 3, 1);
				break;
			case HelpOf.VERTICAL_USE:
				setDefaultValues(3);
				InstantiatePieces(HelpManager.Instance.PiecesTypes[0].skin[SlotNum], 3, 2);
				break;
			case HelpOf.TORL_USE:
				setDefaultValues(3);
				InstantiatePieces(HelpManager.Instance.PiecesTypes[0].skin[SlotNum], 3, 3);
				break;
			case HelpOf.FIVEPOWER_USE:
				isPowerMerge = true;
				isFivePowerMerge = true;
				setDefaultValues(2);
				// Entries are PiecesTypes indexes. Index 4 appears in every five-power merge, and
				// the other entry is its partner.
				InstantiatePieces(new int[] { 0, 4 });
				InstantiateTempPieces(3);
				break;
			case HelpOf.HORIZ_VERT_MERGE:
				isPowerMerge = true;
				setDefaultValues(2);
				InstantiatePieces(new int[] { 1, 2 });
				break;
			case HelpOf.HORIZ_T_MERGE:
				isPowerMerge = true;
				setDefaultValues(2);
				InstantiatePieces(new int[] { 1, 3 });
				break;
			case HelpOf.VERT_T_MERGE:
				isPowerMerge = true;
				setDefaultValues(2);
				InstantiatePieces(new int[] { 2, 3 });
				break;
			case HelpOf.FIVE_H_MERGE:
				isPowerMerge = true;
				isFivePowerMerge = true;
				setDefaultValues(2);
				InstantiatePieces(new int[] { 1, 4 });
				InstantiateTempPieces(3);
				break;
			case HelpOf.FIVE_V_MERGE:
				isPowerMerge = true;
				isFivePowerMerge = true;
				setDefaultValues(2);
				InstantiatePieces(new int[] { 2, 4 });
				InstantiateTempPieces(3);
				break;
			case HelpOf.FIVE_T_MERGE:
				isPowerMerge = true;
				isFivePowerMerge = true;
				setDefaultValues(2);
				InstantiatePieces(new int[] { 3, 4 });
				InstantiateTempPieces(3);
				break;
		}
	}

	// Call this method for initializing default values based on piece count
	void setDefaultValues(int NoOfPieces, bool israndom = true, int _col = 0, int _row = 0)
	{
		// Random.Range on ints excludes the upper bound. row is 0 to 3 and col is 0 to 4 -
		// NoOfPieces, so a line of 3 starts at column 0 or 1 and a line of 4 or 5 starts at column
		// 0.
		if (israndom)
		{
			row = Random.Range(0, 4);
			col = Random.Range(0, 5 - NoOfPieces);
		}
		else
		{
			col = _col;
			row = _row;
		}
		Debug.Log("row " + row + " col " + col);
		// A horizontal move stacks pieces upward from row, so row is pinned to 0 to keep four
		// pieces inside rows 0 to 3.
		if (!isVerticalTransition)
			row = 0;
		// Five-piece demos offset the middle piece (index 2). Three-piece demos pick 0 to 2,
		// four-piece demos 1 or 2, and two-piece demos get -1.
		randVal = 2;
		if (NoOfPieces <= 4)
		{
			randVal = Random.Range(0, 3);
			if (NoOfPieces == 4)
				randVal = Random.Range(1, 3);

			if (NoOfPieces <= 2)
				randVal = -1;
		}

		// L and T stems sit in column 2 so the arms in columns 1 to 4 stay on the board.
		if ((HelpType == HelpOf.L_SHAPE || HelpType == HelpOf.T_SHAPE))
			col = 2;

		// Merge pairs go at row 1 or 2 in columns 2 and 3, leaving rows above and below for
		// scattered pieces and three-row effects.
		if (NoOfPieces == 2)
		{
			row = Random.Range(1, 3);
			col = 2;
		}
	}

	// Helper method to instantiate temprory pieces for FIVE Merge animation
	void InstantiateTempPieces(int pieceCount, int power = 0)
	{
		// Temp pieces use PiecesTypes[power], index 0 by default, and are parented to
		// piecesParent, which must already exist.
		for (int i = 0; i < pieceCount; i++)
		{
			GameObject tempPiece = Instantiate(HelpManager.Instance.PiecesTypes[power].skin[SlotNum]) as GameObject;
			tempPiece.transform.parent = piecesParent.transform;
			tempPiece.transform.localScale = HelpManager.Instance.DefaultScale;
			tempPieces.Add(tempPiece);
		}

		int placedCount = 0;
		// Random cells are drawn, with no attempt limit, until each temp piece finds a cell that
		// checkPossibleMatch accepts. Each accepted cell goes into occupiedPieces so later temp
		// pieces avoid it too.
		do
		{
			int rowNo = Random.Range(0, 4);
			int colNo = Random.Range(0, 5);

			if (!checkPossibleMatch(rowNo, colNo))
			{
				tempPieces[placedCount].transform.localPosition = new Vector3(colNo * HelpManager.Instance.Distance, rowNo * HelpManager.Instance.Distance, 1);
				piecesTempPositions.Add(tempPieces[placedCount].transform.localPosition);
				placedCount++;
				occupiedPieces[rowNo].Add(colNo);
			}
		} while (placedCount < pieceCount);
	}

	// Helper method for checking if the piece is blocking any other match
	bool checkPossibleMatch(int rowNo, int colNo)
	{
		// Returns true when the cell is taken or shares an edge with a taken cell; diagonal
		// neighbours are allowed. Column neighbours -1 and 5 simply aren't found in the lists.
		if (occupiedPieces[rowNo].Contains(colNo))
			return true;

		if (occupiedPieces[rowNo].Contains(colNo - 1) || occupiedPieces[rowNo].Contains(colNo + 1))
			return true;

		// Row neighbours are checked only where they exist, so occupiedPieces is never indexed
		// outside 0 to 3.
		if (rowNo == 0)
		{
			if (occupiedPieces[rowNo + 1].Contains(colNo))
				return true;
		}
		else if (rowNo == 3)
		{
			if (occupiedPieces[rowNo - 1].Contains(colNo))
				return true;
		}
		else
		{
			if (occupiedPieces[rowNo + 1].Contains(colNo) || occupiedPieces[rowNo - 1].Contains(colNo))
				return true;
		}
		return false;
	}

	// Create pieces of the model
	void InstantiatePieces(GameObject piece, int noOfPieces)
	{
		// A fresh parent per build holds all pieces, offset by MakeItCenterVal; every piece
		// position below is local to it.
		piecesParent = new GameObject();
		piecesParent.transform.parent = transform;
		piecesParent.transform.localPosition = new Vector3(HelpManager.Instance.MakeItCenterVal, -4.88f, 0);
		piecesParent.transform.localScale = Vector3.one;
		for (int i = 0; i < noOfPieces; i++)
		{
			GameObject helpPiece = Instantiate(piece) as GameObject;
			helpPiece.transform.parent = piecesParent.transform;
			pieces.Add(helpPiece);
		}

		// Placement also starts the first tween, so the demo animates as soon as it is built.
		setPositionsAndScales(isVerticalTransition);

		isInstantiated = true;
	}

	// Create pieces with power
	void InstantiatePieces(GameObject piece, int noOfPieces, int powerNo)
	{
		piecesParent = new GameObject();
		piecesParent.transform.parent = transform;
		piecesParent.transform.localPosition = new Vector3(HelpManager.Instance.MakeItCenterVal, -4.88f, 0);
		// One fewer plain piece is made so that the power piece, added last, completes the line.
		for (int i = 0; i < noOfPieces - 1; i++)
		{
			GameObject helpPiece = Instantiate(piece) as GameObject;
			helpPiece.transform.parent = piecesParent.transform;
			pieces.Add(helpPiece);
		}
		GameObject helpPowerPiece = Instantiate(HelpManager.Instance.PiecesTypes[powerNo].skin[SlotNum]) as GameObject;
		helpPowerPiece.transform.parent = piecesParent.transform;
		pieces.Add(helpPowerPiece);
		setPositionsAndScales(isVerticalTransition);

		isInstantiated = true;
	}


	// Instantiate pieces with power mere pieces
	void InstantiatePieces(int[] powers)
	{
		piecesParent = new GameObject();
		piecesParent.transform.parent = transform;
		piecesParent.transform.localPosition = new Vector3(HelpManager.Instance.MakeItCenterVal, -4.88f, 0);
		for (int i = 0; i < powers.Length; i++)
		{
			GameObject helpPiece = Instantiate(HelpManager.Instance.PiecesTypes[powers[i]].skin[SlotNum]) as GameObject;
			helpPiece.transform.parent = piecesParent.transform;
			pieces.Add(helpPiece);
		}
		// 0 slides piece 0 onto piece 1, and 1 slides piece 1 onto piece 0. It is stored so
		// replays slide in the same direction.
		powerMergePiece = Random.Range(0, 2);
		setPositionsAndScales(powerMergePiece);
		isInstantiated = true;
	}

	// Diffrent types of piece allignments are set
	void setPositionsAndScales(bool isVerticalMove = true)
	{
		// Runs at creation: lays the pieces out, which appends to piecesPositions, then tweens
		// pieces[randVal] to the line. The tween's oncomplete sends tweenCompleted to this object.
		if (HelpType != HelpOf.T_SHAPE && HelpType != HelpOf.L_SHAPE)
			rowColAllignment(isVerticalMove);
		else
			lortAllignment(isVerticalMove);
		if (isVerticalMove)
		{
			// Example: THREE_MATCH with row 2 has the offset piece waiting at row 3, and it slides
			// down to y = 2 * Distance.
			float val = row * HelpManager.Instance.Distance;
			// The offset piece moves only on y, to the line's row.
			iTween.MoveTo(pieces[randVal], iTween.Hash("y", val, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "tweenCompleted", "oncompletetarget", this.gameObject));
		}
		else
		{
			// Horizontal and L demos slide the offset piece along x into column col.
			float columnVal = (col) * HelpManager.Instance.Distance;
			iTween.MoveTo(pieces[randVal], iTween.Hash("x", columnVal, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "tweenCompleted", "oncompletetarget", this.gameObject));
		}
	}

	// For normal pieces allignment
	void rowColAllignment(bool isVerticalMove)
	{
		// Vertical move: pieces run right from col on row, and the offset piece sits one row
		// above, or one below when row is 3. Example: five pieces at row 3, col 0, randVal 2;
		// piece 2 starts at column 2, row 2 and tweens up to row 3.
		for (int i = 0; i < pieces.Count; i++)
		{
			if (isVerticalMove)
			{
				if (i != randVal) 
				{
					Debug.Log("rowColAllignment");
					pieces[i].transform.localPosition = new Vector3((col + i) * HelpManager.Instance.Distance, row * HelpManager.Instance.Distance, 1);
				} 
				else 
				{
					if(row + 1 < 4)
						pieces[i].transform.localPosition = new Vector3((col + i) * HelpManager.Instance.Distance, (row + 1) * HelpManager.Instance.Distance, 1);
					else
						pieces[i].transform.localPosition = new Vector3((col + i) * HelpManager.Instance.Distance, (row - 1) * HelpManager.Instance.Distance, 1);
				}
			}
			else
			{
				// Horizontal move: pieces stack upward from row in column col, and the offset
				// piece sits one column right, or one left when col is 4.
				if (i != randVal)
					pieces[i].transform.localPosition = new Vector3(col * HelpManager.Instance.Distance, (row+i) * HelpManager.Instance.Distance, 1);
				else
				{
					if (col + 1 < 5)
						pieces[i].transform.localPosition = new Vector3((col + 1) * HelpManager.Instance.Distance, (row + i) * HelpManager.Instance.Distance, 1);
					else
						pieces[i].transform.localPosition = new Vector3((col - 1) * HelpManager.Instance.Distance, (row+i) * HelpManager.Instance.Distance, 1);
				}
			}
			// Appends without clearing, so this runs once per build; replays read these entries by
			// index.
			piecesPositions.Add(pieces[i].transform.localPosition);
			pieces[i].transform.localScale = HelpManager.Instance.DefaultScale;
			pieces[i].SetActive(true);
		}
	}

	// For power merge pieces allignment
	void rowColAllignment()
	{
		// Runs on every power-merge run and lays the pair at (col, row) and (col + 1, row). For
		// five merges occupiedPieces is rebuilt with four empty rows plus the pair's two cells
		// before any temp piece is placed.
		piecesPositions.Clear();
		if (isFivePowerMerge)
		{
			occupiedPieces.Clear();
			for (int i = 0; i < 4; i++)
				occupiedPieces.Add(new List<int>());
		}

		for (int i = 0; i < pieces.Count; i++)
		{
			if(isFivePowerMerge)
				occupiedPieces[row].Add(col + i);
			pieces[i].transform.localPosition = new Vector3((col + i) * HelpManager.Instance.Distance, row * HelpManager.Instance.Distance, 1);
			piecesPositions.Add(pieces[i].transform.localPosition);
			pieces[i].transform.localScale = HelpManager.Instance.DefaultScale;
			pieces[i].SetActive(true);
		}
	}

	// For L and T pieces allignment 
	void lortAllignment(bool isVerticalMove)
	{
		// Randomly builds from the bottom (row 0, factor 1) or from the top (row 3, factor -1).
		// Pieces 0 and 1 form the stem in column col, pieces 3 and 4 sit on row + 2 * factor, and
		// piece 2 is the offset piece.
		bool set = false;
		int val = Random.Range(0, 2);
		int factor = 1;
		if (val == 0)
			row = 0;
		else
		{
			row = 3;
			factor = -1;
		}
		int rowOffset = 0;
		for (int i = 0; i < pieces.Count; i++)
		{
			rowOffset = i * factor;
			if (i < 2)
				pieces[i].transform.localPosition = new Vector3(col * HelpManager.Instance.Distance, (row + (rowOffset)) * HelpManager.Instance.Distance, 1);
			else if (i == 2)
			{
				// T: piece 2 starts one row past the bar, at row + 3 * factor, and tweens back to
				// it. With col 2 and factor 1 the finished T is column 2, rows 0 to 2, plus cells
				// (1, 2) and (3, 2).
				if (isVerticalMove)
					pieces[i].transform.localPosition = new Vector3(col * HelpManager.Instance.Distance, (row + rowOffset + factor) * HelpManager.Instance.Distance, 1);
				else
					pieces[i].transform.localPosition = new Vector3((col - 1) * HelpManager.Instance.Distance, (row + rowOffset) * HelpManager.Instance.Distance, 1);
			}
			else
			{
				if (isVerticalMove)
				{
					// set records that the first of pieces 3 and 4 is placed, so the second takes
					// the other side.
					if (!set)
						pieces[i].transform.localPosition = new Vector3((col - 1) * HelpManager.Instance.Distance, (row + 2 * factor) * HelpManager.Instance.Distance, 1);
					else
						pieces[i].transform.localPosition = new Vector3((col + 1) * HelpManager.Instance.Distance, (row + 2 * factor) * HelpManager.Instance.Distance, 1);
				}
				else
				{
					if (!set)
						pieces[i].transform.localPosition = new Vector3((col + 2) * HelpManager.Instance.Distance, (row + 2 * factor) * HelpManager.Instance.Distance, 1);
					else
						pieces[i].transform.localPosition = new Vector3((col + 1) * HelpManager.Instance.Distance, (row + 2 * factor) * HelpManager.Instance.Distance, 1);
				}
				set = true;
			}
			piecesPositions.Add(pieces[i].transform.localPosition);
			pieces[i].transform.localScale = HelpManager.Instance.DefaultScale;
			pieces[i].SetActive(true);
		}
		// row becomes the bar row, row + 2 * factor, because setPositionsAndScales tweens piece 2
		// to it right after this returns.
		if (factor == 1)
			row = 2;
		else
			row = 1;
	}

	// Re alligns the pieces
	void setPositionsAndScales(bool isVerticalMove, bool instantiationStatus)
	{
		// Replay: restores the recorded positions instead of re-running the random layout, then
		// starts the same tween as at creation.
		for (int i = 0; i < pieces.Count; i++)
		{
			pieces[i].transform.localPosition = piecesPositions[i];
			pieces[i].transform.localScale = HelpManager.Instance.DefaultScale;
			pieces[i].SetActive(true);
		}
		if (isVerticalMove)
		{
			float val = row * HelpManager.Instance.Distance;
			iTween.MoveTo(pieces[randVal], iTween.Hash("y", val, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "tweenCompleted", "oncompletetarget", this.gameObject));
		}
		else
		{
			float columnVal = (col) * HelpManager.Instance.Distance;
			iTween.MoveTo(pieces[randVal], iTween.Hash("x", columnVal, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "tweenCompleted", "oncompletetarget", this.gameObject));
		}
	}

	// For merging the power pieces
	void setPositionsAndScales(int powerMergePiece)
	{
		// The parameter hides the field. The pair is re-laid each run. After the tween both pieces
		// sit at pieces[0]'s final x, whether piece 0 moved onto piece 1 or piece 1 onto piece 0,
		// which is why the merge effects use pieces[0].
		rowColAllignment();
		if (powerMergePiece == 0)
			iTween.MoveTo(pieces[powerMergePiece], iTween.Hash("x", pieces[1].transform.localPosition.x, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "tweenCompleted", "oncompletetarget", this.gameObject));
		else
			iTween.MoveTo(pieces[powerMergePiece], iTween.Hash("x", pieces[0].transform.localPosition.x, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "tweenCompleted", "oncompletetarget", this.gameObject));
		// On the first build tempPieces is still empty because InstantiateTempPieces runs
		// afterwards; on replays the temp pieces return to their recorded cells.
		if (isFivePowerMerge)
		{
			for (int i = 0; i < tempPieces.Count; i++)
			{
				tempPieces[i].transform.localPosition = piecesTempPositions[i];
				tempPieces[i].transform.localScale = HelpManager.Instance.DefaultScale;
				tempPieces[i].SetActive(true);
			}
		}
	}

	// switch case to destroy pieces based on help type
	void tweenCompleted()
	{
		// Reached through iTween's oncomplete. Two-power merges pass the pair to the array
		// overload; five-power demos pass the power that temp pieces turn into, or 0 for plain
		// destruction.
		switch (HelpType)
		{
			case HelpOf.THREE_MATCH:
				StartCoroutine(destroyEffectThree());
				break;
			case HelpOf.HORIZONTAL:
				StartCoroutine(destroyEffectPower(1));
				break;
			case HelpOf.VERTICAL:
				StartCoroutine(destroyEffectPower(2));
				break;
			case HelpOf.L_SHAPE:
				StartCoroutine(destroyEffectPower(3));
				break;
			case HelpOf.T_SHAPE:
				StartCoroutine(destroyEffectPower(3));
				break;
			case HelpOf.FIVEPOWER:
				StartCoroutine(destroyEffectPower(4));
				break;
			case HelpOf.HORIZONTAL_USE:
				StartCoroutine(destroyEffectPowerUse(1));
				break;
			case HelpOf.VERTICAL_USE:
				StartCoroutine(destroyEffectPowerUse(2));
				break;
			case HelpOf.TORL_USE:
				StartCoroutine(destroyEffectPowerUse(3));
				break;
			case HelpOf.FIVEPOWER_USE:
				StartCoroutine(destroyEffectPowerMerge(0));
				break;
			case HelpOf.HORIZ_VERT_MERGE:
				StartCoroutine(destroyEffectPowerMerge(new int[] { 1, 2 }));
				break;
			case HelpOf.HORIZ_T_MERGE:
				StartCoroutine(destroyEffectPowerMerge(new int[] { 1, 3 }));
				break;
			case HelpOf.VERT_T_MERGE:
				StartCoroutine(destroyEffectPowerMerge(new int[] { 2, 3 }));
				break;
			case HelpOf.FIVE_H_MERGE:
				StartCoroutine(destroyEffectPowerMerge(1));
				break;
			case HelpOf.FIVE_V_MERGE:
				StartCoroutine(destroyEffectPowerMerge(2));
				break;
			case HelpOf.FIVE_T_MERGE:
				StartCoroutine(destroyEffectPowerMerge(3));
				break;
		}
	}

	// Animation for 3match
	IEnumerator destroyEffectThree()
	{
		// Scenes whose name contains InGame use CustomAnimations' doAnim. Other scenes spawn
		// PieceDestroyEffect under this object and remove it after one second.
		for (int i = 0; i < pieces.Count; i++)
		{
			pieces[i].SetActive(false);
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("InGame"))
				CustomAnimations.Instance.doAnim(animType.GLOBALDESTROY, 0, 0, -1, pieces[i].transform.position, true);
			else
			{
				GameObject particle = Instantiate(CustomAnimations.Instance.PieceDestroyEffect, pieces[i].transform.position, Quaternion.identity) as GameObject;
				particle.transform.parent = transform;
				Destroy(particle, 1);
			}
		}
		// The one-second wait lets the effects finish before the demo restarts or closes.
		yield return new WaitForSeconds(1);
		makeGameObjectActive();
	}

	// For normal power pieces match
	IEnumerator destroyEffectPower(int powerNumber)
	{
		for (int i = 0; i < pieces.Count; i++)
		{
			pieces[i].SetActive(false);
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("InGame"))
				CustomAnimations.Instance.doAnim(animType.GLOBALDESTROY, 0, 0, -1, pieces[i].transform.position, true);
			else
			{
				GameObject particle = Instantiate(CustomAnimations.Instance.PieceDestroyEffect, pieces[i].transform.position, Quaternion.identity) as GameObject;
				particle.transform.parent = transform;
				Destroy(particle, 1);
			}
		}
		// The resulting power piece appears where pieces[randVal] ended after the tween and is
		// removed after one second.
		GameObject powerParticle = Instantiate(HelpManager.Instance.PiecesTypes[powerNumber].skin[SlotNum], pieces[randVal].transform.position, Quaternion.identity) as GameObject;
		powerParticle.transform.localScale = HelpManager.Instance.DefaultScale;
		powerParticle.transform.parent = transform;
		yield return new WaitForSeconds(1);
		Destroy(powerParticle);
		makeGameObjectActive();
	}

	// For using a power piece
	IEnumerator destroyEffectPowerUse(int powerNumber)
	{
		for (int i = 0; i < pieces.Count; i++)
		{
			pieces[i].SetActive(false);
			// Every piece but the last gets the plain destroy effect. The last one is the power
			// piece and gets the effect for powerNumber: 1 horizontal, 2 vertical, 3 bomb.
			if (i < (pieces.Count - 1))
			{
				GameObject particle = Instantiate(CustomAnimations.Instance.PieceDestroyEffect, pieces[i].transform.position, Quaternion.identity) as GameObject;
				particle.transform.parent = transform;
				Destroy(particle, 1);
			}
			else
			{
				if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("InGame"))
				{
					switch (powerNumber)
					{
						case 1:
							CustomAnimations.Instance.doAnim(animType.ARROWH, 0, 0, -1, pieces[i].transform.position, true);
							break;
						case 2:
							CustomAnimations.Instance.doAnim(animType.ARROWV, 0, 0, -1, pieces[i].transform.position, true);
							break;
						case 3:
							CustomAnimations.Instance.doAnim(animType.BOMB, 0, 0, -1, pieces[i].transform.position, true);
							break;
					}
				}
				else
				{
					GameObject powerParticle = null;
					switch (powerNumber)
					{
						case 1:
							powerParticle = Instantiate(CustomAnimations.Instance.horizontalAnim, pieces[i].transform.position, Quaternion.identity) as GameObject;
							break;
						case 2:
							powerParticle = Instantiate(CustomAnimations.Instance.verticalAnim, pieces[i].transform.position, Quaternion.identity) as GameObject;
							break;
						case 3:
							if (CustomAnimations.Instance.bombAnim)
								powerParticle = Instantiate(CustomAnimations.Instance.bombAnim, pieces[i].transform.position, Quaternion.identity) as GameObject;
							break;
					}
					powerParticle.transform.parent = transform;
					Destroy(powerParticle, 1);
				}
			}
		}
		yield return new WaitForSeconds(1);
		makeGameObjectActive();
	}

	// For power merge animation
	IEnumerator destroyEffectPowerMerge(int[] powers)
	{
		for (int i = 0; i < pieces.Count; i++)
			pieces[i].SetActive(false);
		// hasBombPiece is true when either power is 3; otherPieceNumber is the last non-3 power, 1
		// by default. {1, 2} plays crossing horizontal and vertical effects. {1, 3} plays three
		// horizontal effects at -1, 0 and +1 Distance in y, and {2, 3} plays three vertical
		// effects offset the same way in x.
		bool hasBombPiece = false;
		int otherPieceNumber = 1;
		for (int i = 0; i < powers.Length; i++)
		{
			if (powers[i] == 3)
				hasBombPiece = true;
			else
				otherPieceNumber = powers[i];
		}
		if (!hasBombPiece)
		{
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("InGame"))
			{
				CustomAnimations.Instance.doAnim(animType.ARROWH, 0, 0, -1, pieces[0].transform.position, true);
				CustomAnimations.Instance.doAnim(animType.ARROWV, 0, 0, -1, pieces[0].transform.position, true);
			}
			else
			{
				GameObject powerParticle = Instantiate(CustomAnimations.Instance.horizontalAnim, pieces[0].transform.position, Quaternion.identity) as GameObject;
				powerParticle.transform.parent = transform;
				Destroy(powerParticle, 1);
				GameObject powerParticleNew = Instantiate(CustomAnimations.Instance.verticalAnim, pieces[0].transform.position, Quaternion.identity) as GameObject;
				powerParticleNew.transform.parent = transform;
				Destroy(powerParticleNew, 1);
			}
		}
		else if (otherPieceNumber == 1)
		{
			for (int i = -1; i < 2; i++)
			{
				if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("InGame"))
				{
					CustomAnimations.Instance.doAnim(animType.ARROWH, 0, 0, -1, (pieces[0].transform.position + new Vector3(0, i * HelpManager.Instance.Distance, 0)), true);
				}
				else
				{
					GameObject powerParticle = Instantiate(CustomAnimations.Instance.horizontalAnim, pieces[0].transform.position + new Vector3(0, i * HelpManager.Instance.Distance, 0), Quaternion.identity) as GameObject;
					powerParticle.transform.parent = transform;
					Destroy(powerParticle, 1);
				}
			}
		}
		else
		{
			for (int i = -1; i < 2; i++)
			{
				if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("InGame"))
				{
					CustomAnimations.Instance.doAnim(animType.ARROWV, 0, 0, -1, (pieces[0].transform.position + new Vector3(i * HelpManager.Instance.Distance, 0, 0)), true);
				}
				else
				{
					GameObject powerParticle = Instantiate(CustomAnimations.Instance.verticalAnim, pieces[0].transform.position + new Vector3(i * HelpManager.Instance.Distance, 0, 0), Quaternion.identity) as GameObject;
					powerParticle.transform.parent = transform;
					Destroy(powerParticle, 1);
				}
			}
		}
		yield return new WaitForSeconds(1);
		makeGameObjectActive();
	}

	// Converting normal piece to power piece
	IEnumerator convertToSpecial(int powerNo, float waitTime, int pieceNo)
	{
		// The wait matches the beam's 0.5-second flight, so the temp piece is swapped for a
		// powerNo piece as the beam arrives. The new piece joins fivePowerAnims so the later
		// cleanup removes it.
		yield return new WaitForSeconds(waitTime);
		GameObject powerParticle = Instantiate(HelpManager.Instance.PiecesTypes[powerNo].skin[SlotNum]) as GameObject;
		powerParticle.transform.parent = piecesParent.transform;
		powerParticle.transform.localScale = HelpManager.Instance.DefaultScale;
		powerParticle.transform.localPosition = tempPieces[pieceNo].transform.localPosition;
		fivePowerAnims.Add(powerParticle);
		tempPieces[pieceNo].SetActive(false);
	}

	// For Fivepower match animation
	IEnumerator destroyEffectPowerMerge(int pieceType)
	{
		// A new list each run, so a replay never destroys objects from an earlier run.
		fivePowerAnims = new List<GameObject>();
		for (int i = 0; i < tempPieces.Count; i++)
		{
			GameObject fivePowerAnim = Instantiate(SpecialFive.mee.FivepowerAnim, pieces[0].transform.position, Quaternion.identity) as GameObject;
			fivePowerAnim.transform.parent = transform;
			fivePowerAnims.Add(fivePowerAnim);
			// Beams fly from the merge point at pieces[0] to each temp piece, 0.35 s apart. With
			// three temp pieces they start at 0, 0.35 and 0.7 s, and the last conversion lands at
			// 1.2 s, before the cleanup at about 2.05 s.
			LeanTween.move(fivePowerAnim, tempPieces[i].transform.position, 0.5f);
			if (pieceType > 0)
				StartCoroutine(convertToSpecial(pieceType, 0.5f, i));
			yield return new WaitForSeconds(0.35f);
		}
		yield return new WaitForSeconds(1);
		for (int i = 0; i < fivePowerAnims.Count; i++)
			Destroy(fivePowerAnims[i]);

		// With pieceType 0 nothing was converted, so the temp pieces are hidden here; otherwise
		// convertToSpecial has already hidden them.
		if (pieceType == 0)
		{
			for (int i = 0; i < tempPieces.Count; i++)
				tempPieces[i].SetActive(false);
		}

		// Both merge pieces, then every temp piece, get the effect for pieceType: 0 plain destroy,
		// 1 horizontal, 2 vertical, 3 bomb.
		for (int i = 0; i < pieces.Count; i++)
		{
			pieces[i].SetActive(false);
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("InGame"))
			{
				switch (pieceType)
				{
					case 0: 
						CustomAnimations.Instance.doAnim(animType.GLOBALDESTROY, 0, 0, -1, pieces[i].transform.position, true);
						break;
					case 1:
						CustomAnimations.Instance.doAnim(animType.ARROWH, 0, 0, -1, pieces[i].transform.position, true);
						break;
					case 2:
						CustomAnimations.Instance.doAnim(animType.ARROWV, 0, 0, -1, pieces[i].transform.position, true);
						break;
					case 3:
						CustomAnimations.Instance.doAnim(animType.BOMB, 0, 0, -1, pieces[i].transform.position, true);
						break;
				}
			}
			else
			{
				switch (pieceType)
				{
					case 0:
						GameObject particle = Instantiate(CustomAnimations.Instance.PieceDestroyEffect, pieces[i].transform.position, Quaternion.identity) as GameObject;
						particle.transform.parent = transform;
						Destroy(particle, 1);
						break;
					case 1:
						GameObject powerParticle = Instantiate(CustomAnimations.Instance.horizontalAnim, pieces[i].transform.position, Quaternion.identity) as GameObject;
						powerParticle.transform.parent = transform;
						Destroy(powerParticle, 1);
						break;
					case 2:
						GameObject powerParticleNew = Instantiate(CustomAnimations.Instance.verticalAnim, pieces[i].transform.position, Quaternion.identity) as GameObject;
						powerParticleNew.transform.parent = transform;
						Destroy(powerParticleNew, 1);
						break;
					case 3:
						GameObject bombParticle = Instantiate(CustomAnimations.Instance.bombAnim, pieces[i].transform.position, Quaternion.identity) as GameObject;
						bombParticle.transform.parent = transform;
						Destroy(bombParticle, 1);
						break;
				}
			}
		}
		for (int i = 0; i < tempPieces.Count; i++)
		{
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("InGame"))
			{
				switch (pieceType)
				{
					case 0: 
						CustomAnimations.Instance.doAnim(animType.GLOBALDESTROY, 0, 0, -1, tempPieces[i].transform.position, true);
						break;
					case 1:
						CustomAnimations.Instance.doAnim(animType.ARROWH, 0, 0, -1, tempPieces[i].transform.position, true);
						break;
					case 2:
						CustomAnimations.Instance.doAnim(animType.ARROWV, 0, 0, -1, tempPieces[i].transform.position, true);
						break;
					case 3:
						CustomAnimations.Instance.doAnim(animType.BOMB, 0, 0, -1, tempPieces[i].transform.position, true);
						break;
				}
			}
			else
			{
				switch (pieceType)
				{
					case 0:
						GameObject particle = Instantiate(CustomAnimations.Instance.PieceDestroyEffect, tempPieces[i].transform.position, Quaternion.identity) as GameObject;
						particle.transform.parent = transform;
						Destroy(particle, 1);
						break;
					case 1:
						GameObject powerParticle = Instantiate(CustomAnimations.Instance.horizontalAnim, tempPieces[i].transform.position, Quaternion.identity) as GameObject;
						powerParticle.transform.parent = transform;
						Destroy(powerParticle, 1);
						break;
					case 2:
						GameObject powerParticleNew = Instantiate(CustomAnimations.Instance.verticalAnim, tempPieces[i].transform.position, Quaternion.identity) as GameObject;
						powerParticleNew.transform.parent = transform;
						Destroy(powerParticleNew, 1);
						break;
					case 3:
						GameObject bombParticle = Instantiate(CustomAnimations.Instance.bombAnim, tempPieces[i].transform.position, Quaternion.identity) as GameObject;
						bombParticle.transform.parent = transform;
						Destroy(bombParticle, 1);
						break;
				}
			}
		}
		// The longer wait lets the scattered effects finish.
		yield return new WaitForSeconds(1.5f);
		makeGameObjectActive();
	}

	// Completion of the help model
	void makeGameObjectActive()
	{
		// Deactivating also stops this behaviour's coroutines. HORIZONTAL, HORIZONTAL_USE,
		// FIVEPOWER and FIVEPOWER_USE stay inactive and call HideHelpPopup, with false for
		// HORIZONTAL and FIVEPOWER and true for their _USE types. Every other type is re-enabled
		// at once and OnEnable replays it, so those demos loop.
		gameObject.SetActive(false);
		if (HelpType == HelpOf.HORIZONTAL)
			HelpManager.Instance.HideHelpPopup(false);
		else if (HelpType == HelpOf.HORIZONTAL_USE)
			HelpManager.Instance.HideHelpPopup(true);
		else if (HelpType == HelpOf.FIVEPOWER)
			HelpManager.Instance.HideHelpPopup(false);
		else if (HelpType == HelpOf.FIVEPOWER_USE)
			HelpManager.Instance.HideHelpPopup(true);
		else
			gameObject.SetActive(true);
	}
}

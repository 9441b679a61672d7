using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Moves or time left, score and targets of the level on the board. When no move or time is left
/// the level is won if its goals are met, else the out-of-moves (or out-of-time) popup offers to
/// keep playing; ending there leads to the level-fail page.
/// </summary>
public class WinningConditions : MonoBehaviour
{
	public static WinningConditions obj;
	public static bool isoutofMovesAndTime;
	public static bool Maxlevelplayed;
	public static int isGetTypesGame_Count;

	/// <summary>Moves left; a level with TimeGiven above 0 at start is played on time instead.</summary>
	public int allowedMoves = 20;
	/// <summary>Seconds left in a timed level.</summary>
	public int TimeGiven;
	public int score;
	public int scoreToReach = 1000;
	public bool isGameOver;
	public bool isGetTypesGame;
	/// <summary>Pieces to collect: TargetCount[i] more pieces named like TargetRef[i].</summary>
	public List<GameObject> TargetRef = new List<GameObject>();
	public int[] TargetCount = new int[0];
	public List<GamePiece> CharList = new List<GamePiece>();
	public bool callNewCharpiece;
	public bool DallelixCharEscaped;
	public List<GamePiece> treasureList = new List<GamePiece>();
	public List<GamePiece> secondTreasureList = new List<GamePiece>();
	public int treasuresCollected, secondtreasuresCollected;
	public List<GameObject> TreasureArrows = new List<GameObject>();
	/// <summary>Coins a continue costs, and the moves or seconds it gives.</summary>
	public int continueCost = 60, continueMoves = 5, continueTime = 15;

	bool isTimeGame, ending;
	float timeLeft;
	int stars;

	void Awake()
	{
		obj = this;
		JMFUtils.wc = this;
		isoutofMovesAndTime = false;
		bar.barDisplay = 0;
		// The level's goal, before the glasses (AllGlasses.Awake) ask for it.
		MironoLevelParserXML.LevelVo level = MironoLevelParserXML.currentLevelVo;
		if (level != null)
		{
			isGetTypesGame = level.collectTargets.Count > 0;
			TargetCount = level.collectTargets.ToArray();
			PreGameBoard.isTreasureGame = level.treasuresCount[0] + level.treasuresCount[1] > 0;
		}
	}

	void Start()
	{
		// The level chosen on the map (or pushed on demand) sets the moves, time and score to reach.
		MironoLevelParserXML.LevelVo level = MironoLevelParserXML.currentLevelVo;
		if (level != null)
		{
			allowedMoves = level.moves;
			TimeGiven = level.timebase;
			scoreToReach = level.score;
		}
		isTimeGame = TimeGiven > 0;
		timeLeft = TimeGiven;
		isGetTypesGame_Count = TargetRef.Count;
	}

	void Update()
	{
		if (!isTimeGame || isGameOver || isoutofMovesAndTime || GameManager.gamePaused)
			return;
		timeLeft = Mathf.Min(timeLeft - Time.deltaTime, TimeGiven);
		TimeGiven = timeLeft > 0 ? (int)(timeLeft + 0.999f) : 0;
		if (timeLeft <= 0)
			CheckGameState();
	}

	public bool CanMakeMove()
	{
		return !isGameOver && !isoutofMovesAndTime && (isTimeGame ? TimeGiven > 0 : allowedMoves > 0);
	}

	bool goalsMet()
	{
		foreach (int n in TargetCount)
			if (isGetTypesGame && n > 0)
				return false;
		// A level with targets or treasures is won by them, the others by the score.
		return (isGetTypesGame || PreGameBoard.isTreasureGame || score >= scoreToReach) && treasureList.Count + secondTreasureList.Count == 0 && !DallelixCharEscaped;
	}

	/// <summary>Scores a cleared piece, counts it for its target or as a treasure collected and moves the score bar.</summary>
	public void pieceCleared(GamePiece gp, int points)
	{
		score += points;
		for (int i = 0; i < TargetRef.Count && i < TargetCount.Length; i++)
			if (gp.thisPiece && TargetRef[i] && TargetRef[i].name == gp.thisPiece.name && TargetCount[i] > 0)
				TargetCount[i]--;
		// A treasure that leaves the board (from the bottom row, or hit by a power) is collected.
		if (treasureList.Remove(gp))
			treasuresCollected++;
		if (secondTreasureList.Remove(gp))
			secondtreasuresCollected++;
		bar.barDisplay = scoreToReach > 0 ? Mathf.Min(100f, 35f * score / scoreToReach) : 100f;
		int earnedStars = bar.barDisplay >= 60f ? 3 : bar.barDisplay > 35f ? 2 : score >= scoreToReach ? 1 : 0;
		for (; stars < earnedStars && bar.obj; stars++)
		{
			if (stars == 0)
				bar.obj.ShowOneStar();
			else if (stars == 1)
				bar.obj.ShowTwoStar();
			else
				bar.obj.ShowThreeStar();
		}
	}

	/// <summary>Called when the board is stable and when time runs out.</summary>
	public void CheckGameState()
	{
		if (isGameOver || isoutofMovesAndTime || ending)
			return;
		bool met = goalsMet();
		if (((isGetTypesGame || PreGameBoard.isTreasureGame) && met) || !CanMakeMove())
			StartCoroutine(gameOver(!met, 0.5f));
	}

	/// <summary>After delay: a fail shows the out-of-moves or out-of-time popup (an escaped character fails at once), else the level is complete.</summary>
	public IEnumerator gameOver(bool isFail, float delay)
	{
		ending = true;
		yield return new WaitForSeconds(delay);
		ending = false;
		if (isGameOver || isoutofMovesAndTime)
			yield break;
		if (isFail && !DallelixCharEscaped)
		{
			isoutofMovesAndTime = true;
			if (PopUpNavigator.obj)
			{
				if (isTimeGame)
					PopUpNavigator.obj.showNoTimePop();
				else
					PopUpNavigator.obj.showNoMovesPop();
			}
		}
		else
			GAMEOVER(0);
	}

	/// <summary>Ends the level: complete when its goals are met, else the level-fail page.</summary>
	public void GAMEOVER(int extraMoves)
	{
		isoutofMovesAndTime = false;
		isGameOver = true;
		if (!PopUpNavigator.obj)
			return;
		if (goalsMet())
			PopUpNavigator.obj.ShowLeveComplete();
		else
			PopUpNavigator.obj.ShowLevelFail();
	}

	bool buyContinue()
	{
		if (!StoreManager.CHECK_COINS_AND_DEDUCT(continueCost))
		{
			PopUpNavigator.obj.ShowPurchasePage();
			return false;
		}
		isoutofMovesAndTime = false;
		GameManager.gamePaused = false;
		return true;
	}

	/// <summary>Keep playing after the moves ran out: pays continueCost coins for continueMoves moves.</summary>
	public void GAMECONTINUE()
	{
		if (!buyContinue())
			return;
		allowedMoves += continueMoves;
		PopUpNavigator.obj.hideNoMovesPop();
	}

	/// <summary>Keep playing after the time ran out: pays continueCost coins for continueTime seconds.</summary>
	public void TIME_GAMECONTINUE()
	{
		if (!buyContinue())
			return;
		TimeGiven += continueTime;
		timeLeft = TimeGiven;
		PopUpNavigator.obj.hideNoTimePop();
	}

	/// <summary>Drops destroyed climbing pieces and asks for a new one at the next stable board.</summary>
	public void CheckChar()
	{
		CharList.RemoveAll(gp => gp.thisPiece == null);
		callNewCharpiece = true;
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// The level parser: reads the levels from Resources/RunRun2LevelData.xml (or a pushed on-demand
/// level from xmlDoc_OnDemand) into currentLevelVo. Each level attribute sets the LevelVo field of
/// the same name; "treasuresCount" and "collectTargets" are comma-separated lists.
/// </summary>
public class MironoLevelParserXML
{
	public class LevelVo
	{
		public int level;
		public int moves;
		public int timebase;
		public int score;
		public int activeCandyNums;
		public int showhelp;
		public int CharCount, HiddenCandiesCount, JellyCount, ChocolateCount, BearCount;
		public int rockCount, lockCount, FrozenCount, ShaddedpanelCount;
		public bool isGlassToBreak;
		public int starsScoreNumber, starsGained;
		public int[] treasuresCount = new int[2];
		public int[] treasuresonStage = new int[2];
		public List<int> collectTargets = new List<int>();

		public override string ToString()
		{
			return "level " + level + " moves " + moves + " time " + timebase + " score " + score;
		}
	}

	public static MironoLevelParserXML mee = new MironoLevelParserXML();
	public static int currentLevel = 1;
	public static LevelVo currentLevelVo;
	public static bool isanimalRescueGame;
	public static XmlDocument xmlDoc_OnDemand;
	public static string OnDemandLevelCode;
	static XmlDocument xmlDoc;

	static XmlDocument Levels()
	{
		if (xmlDoc == null)
		{
			xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(((TextAsset)Resources.Load("RunRun2LevelData")).text);
		}
		return xmlDoc;
	}

	public static int LevelCount()
	{
		return Levels().SelectNodes("levels/level").Count;
	}

	/// <summary>
	/// Makes the level current; an on-demand level is read from the pushed XML.
	/// </summary>
	public static void LoadLevel(int levelNo)
	{
		XmlDocument doc = TargetBoard.isOnDemandLevel && xmlDoc_OnDemand != null ? xmlDoc_OnDemand : Levels();
		XmlNode node = doc.SelectSingleNode("levels/level[@level='" + levelNo + "']");
		if (node == null)
			throw new ArgumentException("No data for level " + levelNo);
		LevelVo vo = new LevelVo();
		foreach (XmlAttribute a in node.Attributes)
		{
			FieldInfo f = typeof(LevelVo).GetField(a.Name);
			if (f == null)
				continue;
			if (f.FieldType == typeof(int[]))
				f.SetValue(vo, Array.ConvertAll(a.Value.Split(','), int.Parse));
			else if (f.FieldType == typeof(List<int>))
				f.SetValue(vo, a.Value.Length == 0 ? new List<int>() : new List<int>(Array.ConvertAll(a.Value.Split(','), int.Parse)));
			else
				f.SetValue(vo, Convert.ChangeType(a.Value, f.FieldType));
		}
		currentLevel = levelNo;
		currentLevelVo = vo;
		isanimalRescueGame = vo.BearCount > 0;
	}

	/// <summary>
	/// Reads the current level afresh (for a replay) and returns it; the board number is 1 as a
	/// level holds one board.
	/// </summary>
	public static LevelVo getMyBoardColumnsData(int boardNo)
	{
		LoadLevel(currentLevel);
		return currentLevelVo;
	}

	public static string getOnDemandLevelCodeForPush()
	{
		return xmlDoc_OnDemand.SelectSingleNode("levels/level").Attributes["level"].Value;
	}

	/// <summary>
	/// Keeps the codes of the on-demand levels played, comma-separated.
	/// </summary>
	public void StoreUserPlayedDemandLevels()
	{
		string played = PlayerPrefs.GetString("PlayedDemandLevels", string.Empty);
		string code = currentLevel.ToString();
		if (Array.IndexOf(played.Split(','), code) < 0)
			PlayerPrefs.SetString("PlayedDemandLevels", played.Length == 0 ? code : played + "," + code);
	}

	public void likeThisLevel()
	{
		PlayerPrefs.SetInt("Liked" + currentLevel, 1);
	}

	public void DisLikeThisLevel()
	{
		PlayerPrefs.SetInt("Liked" + currentLevel, -1);
	}
}

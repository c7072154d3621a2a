/*
 * Static store of player scores, currencies and selected skins, loaded by LoadData from
 * SaveManager and PlayerPrefs. Setters write through to storage on every assignment, except
 * SkinChips, which stays in memory. Setting Heart restarts the RollbackHeart timer. KickbackHeart
 * polls that timer, which can itself raise Heart when a restore falls due. LoadData must run
 * before KickbackHeart, which dereferences rollbackHeart.
 */
using UnityEngine;
using System.Collections.Generic;

//The console of all player data and settings
public static class StaticUserData
{
	//Statistics
	public static int score = 0;
	public static int bestScore_Classic;
	public static int bestScore_BarkBeetle;
	public static int bestScore_Break;
	public static int bestScore_Teleport;
	public static int bestScore_DayNight;

	private static int heart;
	private static int cristalsTotal;
	private static int cristals;
	private static int rotation;
	
	private static Enums.SkinGraphics skinThemes;
	private static Enums.SkinGraphics skinBackground;
	private static List<Enums.SkinNode> skinChips;
	
	private static RollbackHeart rollbackHeart;

	public static void LoadData()
	{
		bestScore_Classic = SaveManager.GetBestScore(Enums.ModeGame.CLASSIC);
		bestScore_BarkBeetle = SaveManager.GetBestScore(Enums.ModeGame.BARK_BEETLE);
		bestScore_Break = SaveManager.GetBestScore(Enums.ModeGame.BREAKE);
		bestScore_Teleport = SaveManager.GetBestScore(Enums.ModeGame.TELEPORT);
		bestScore_DayNight = SaveManager.GetBestScore(Enums.ModeGame.DAYNIGHT);

		heart = SaveManager.GetHeart();
		cristals = SaveManager.GetCristals();
		rotation = SaveManager.GetRotations();
		skinThemes = SaveManager.GetSelectSkinThemes();
		skinBackground = SaveManager.GetSelectSkinBackground();
		skinChips = SaveManager.GetSelectSkinChips();

		// Created after heart is loaded, because the RollbackHeart constructor reads Heart and may
		// raise it for the time passed since the last save.
		rollbackHeart = new RollbackHeart();
		cristalsTotal = PlayerPrefs.GetInt("cristalsTotal", 0);
	}

	public static int Heart
	{
		get
		{
			return heart;
		}
		set
		{
			// Once heart is -1, every assignment is ignored, so the setter cannot leave that
			// state.
			if(heart == -1)//-1 is an endless heart
				return;

			heart = value;
			// Null until LoadData finishes this assignment. Heart changes made inside the
			// RollbackHeart constructor therefore save without resetting the timer.
			if(rollbackHeart != null)
				rollbackHeart.SetRollback();
			SaveManager.SetHeart(heart);
		}
	}

	public static int Cristals
	{
		get
		{
			return cristals;
		}
		set
		{
			//Если зарабатывается кристалл
			if(value - cristals > 0)
			{
				cristalsTotal += value - cristals;
				
				PlayerPrefs.SetInt("cristalsTotal", cristalsTotal);
			}
			
			cristals = value;
			SaveManager.SetCristals(cristals);
		}
	}

	public static int Rotation
	{
		get
		{
			return rotation;
		}
		set
		{
			rotation = value;
			SaveManager.SetRotations(rotation);
		}
	}

	public static Enums.SkinGraphics SkinThemes	
	{
		get
		{
			return skinThemes;
		}
		set
		{
			skinThemes = value;
			SaveManager.SetSelectSkinThemes(value);
		}
	}

	public static Enums.SkinGraphics SkinBackground	
	{
		get
		{
			return skinBackground;
		}
		set
		{
			skinBackground = value;
			SaveManager.SetSelectSkinBackground(value);
		}
	}

	public static List<Enums.SkinNode> SkinChips
	{
		get
		{
			return skinChips;
		}
		set
		{
			skinChips = value;
		}
	}

	/// <summary>
	/// Returns the highest best score across the five modes, not their sum.
	/// </summary>
	public static int GetTotalScore()
	{
		int best = bestScore_Classic;
		if(bestScore_BarkBeetle > best)
			best = bestScore_BarkBeetle;
		if(bestScore_Break > best)
			best = bestScore_Break;
		if(bestScore_Teleport > best)
			best = bestScore_Teleport;
		if(bestScore_DayNight > best)
			best = bestScore_DayNight;
		return best;
	}

	public static int GetBestScore(Enums.ModeGame mdGame)
	{
		switch(mdGame)
		{
		case Enums.ModeGame.CLASSIC:
			return bestScore_Classic;
		case Enums.ModeGame.BREAKE:
			return bestScore_Break;
		case Enums.ModeGame.DAYNIGHT:
			return bestScore_DayNight;
		case Enums.ModeGame.BARK_BEETLE:
			return bestScore_BarkBeetle;
		case Enums.ModeGame.TELEPORT:
			return bestScore_Teleport;
		default:
			Debug.LogError("GetBestScore Jeeeeeee!!!!!");
			break;
		}
		// Any mode outside the five cases logs an error and gives -1.
		return -1;
	}

	public static int KickbackHeart
	{
		get
		{
			// Each read moves the countdown on by the seconds passed. At zero it increments Heart,
			// which restarts the timer.
			return rollbackHeart.GetRemainSeconds();
		}
	}
}

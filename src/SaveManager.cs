/*
 * Stores player progress in PlayerPrefs: hearts, crystals, rotations, best scores, bought and
 * selected skins, and the saved map, figure and score for each game mode. Static methods read and
 * write fixed keys, and per-mode keys add the suffix from GetNameFromMode, such as "best_score"
 * plus "Classic". Skin lists are saved as ids joined by '|', so [0,3,5] becomes "0|3|5". The
 * instance methods are reached through GetInstance, which stays null until Awake has run. Chip
 * lists are read from the comma-separated "Theme" string as long as their own key has not been
 * written.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so the last SaveManager to wake is the one returned.
    /// </summary>
    private static SaveManager instance;

    public static SaveManager GetInstance() {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    #region Static Get
    /// <summary>
    /// Each getter returns its default (here 5 hearts, 5 crystals, 10 rotations) until a value is
    /// saved under the key.
    /// </summary>
    public static int GetHeart() {
        return PlayerPrefs.GetInt("heart", 5);
    }

    public static int GetCristals() {
        return PlayerPrefs.GetInt("cristals", 5);
    }

    public static int GetRotations() {
        return PlayerPrefs.GetInt("rotations", 10);
    }


    /// <summary>
    /// Reads the string written by SetBuySkinThemes: "0|2" gives the values 0 and 2. With no key
    /// saved yet, only SKIN_0 counts as bought.
    /// </summary>
    public static List<Enums.SkinGraphics> GetBuySkinThemes()
    {
        List<Enums.SkinGraphics> list = new List<Enums.SkinGraphics>();
        if (PlayerPrefs.HasKey("buyThemes"))
        {
            string tmp = PlayerPrefs.GetString("buyThemes");
            string[] strList = tmp.Split('|');
            foreach (var skin in strList)
            {
                // int.Parse throws FormatException on any piece that is not a number.
                int idSkin = int.Parse(skin);
                list.Add((Enums.SkinGraphics)idSkin);
            }
        }
        else
        {
            list.Add(Enums.SkinGraphics.SKIN_0);
        }
        return list;
    }

    /// <summary>
    /// Same format and default as the themes list, but under the "buyBackground" key.
    /// </summary>
    public static List<Enums.SkinGraphics> GetBuySkinBackground()
    {
        List<Enums.SkinGraphics> list = new List<Enums.SkinGraphics>();
        if (PlayerPrefs.HasKey("buyBackground"))
        {
            string tmp = PlayerPrefs.GetString("buyBackground");
            string[] strList = tmp.Split('|');
            foreach (var skin in strList)
            {
                int idSkin = int.Parse(skin);
                list.Add((Enums.SkinGraphics)idSkin);
            }
        }
        else
        {
            list.Add(Enums.SkinGraphics.SKIN_0);
        }
        return list;
    }

    public static List<Enums.SkinGraphics> GetBuySkinChips()
    {
        List<Enums.SkinGraphics> list = new List<Enums.SkinGraphics>();
        // While "Theme" exists and "buyChips" has not been written, position i counts as bought
        // when its entry is "1" or "2"; for example, "2,0,1" yields the values 0 and 2.
        if ((PlayerPrefs.HasKey("Theme") == true) && (PlayerPrefs.HasKey("buyChips") == false))
        {
            string tmp = PlayerPrefs.GetString("Theme");
            string[] strList = tmp.Split(new char [] { ',' });
            for (int i = 0; i < strList.Length; i++)
            {
                if (strList[i] == "2" || strList[i] == "1")
                {
                    list.Add((Enums.SkinGraphics)i);
                }
            }

            return list;
        }
        // Once SetBuySkinChips has written "buyChips", this branch is used and "Theme" is ignored.
        if (PlayerPrefs.HasKey("buyChips"))
        {
            string tmp = PlayerPrefs.GetString("buyChips");
            string[] strList = tmp.Split('|');
            foreach (var skin in strList)
            {
                int idSkin = int.Parse(skin);
                list.Add((Enums.SkinGraphics)idSkin);
            }
        }        
        else
        {
            list.Add(Enums.SkinGraphics.SKIN_0);
        }
        return list;        
    }

    public static Enums.SkinGraphics GetSelectSkinThemes()
    {
        // The selected theme and background are single ints, defaulting to 0.
        return (Enums.SkinGraphics)PlayerPrefs.GetInt("selectThemes", 0);
    }

    public static Enums.SkinGraphics GetSelectSkinBackground()
    {
        return (Enums.SkinGraphics)PlayerPrefs.GetInt("selectBackground", 0);
    }

    /// <summary>
    /// Unlike the bought list, only "2" entries count as selected here, so Theme "2,1,2" gives the
    /// values 0 and 2.
    /// </summary>
    public static List<Enums.SkinNode> GetSelectSkinChips() {
        List<Enums.SkinNode> list = new List<Enums.SkinNode>();
        if ((PlayerPrefs.HasKey("Theme") == true) && (PlayerPrefs.HasKey("selectChips") == false))
        {
            string tmp = PlayerPrefs.GetString("Theme");
            string[] strList = tmp.Split(new char[] { ',' });
            for (int i = 0; i < strList.Length; i++)
            {
                if (strList[i] == "2")
                {
                    list.Add((Enums.SkinNode)i);
                }
            }

            return list;
        }
        if (PlayerPrefs.HasKey("selectChips"))
        {
            string tmp = PlayerPrefs.GetString("selectChips");
            string[] strList = tmp.Split('|');
            foreach (var skin in strList)
            {
                int idSkin = int.Parse(skin);
                list.Add((Enums.SkinNode)idSkin);
            }
        }
        else
        {
            list.Add(Enums.SkinNode.SKIN_0);
        }
        return list;            
    }    

    /// <summary>
    /// The key is "best_score" plus the mode suffix, such as "best_scoreTeleport", and the result
    /// is 0 when unset.
    /// </summary>
    public static int GetBestScore(Enums.ModeGame mode) {
        return PlayerPrefs.GetInt("best_score" + GetNameFromMode(mode), 0);
    }

    #endregion

    #region Static Set
    public static void SetHeart(int value) {
        Debug.Log("SaveHeart: " + value);
        PlayerPrefs.SetInt("heart", value);
    }

    public static void SetCristals(int value) {
        PlayerPrefs.SetInt("cristals", value);
    }

    public static void SetRotations(int value) {
        PlayerPrefs.SetInt("rotations", value);
    }

    /// <summary>
    /// Joins ids with '|' and trims the trailing separator, so [0,3] becomes "0|3" and a single
    /// item becomes just "3". The list must not be empty, because skinBuy[0] throws on an empty
    /// list.
    /// </summary>
    public static void SetBuySkinThemes(List<Enums.SkinGraphics> skinBuy) {
        string newSkinLine = string.Empty;
        if (skinBuy.Count > 1)
        {
            for (int i = 0; i < skinBuy.Count; i++)
            {
                int idSkin = (int)skinBuy[i];
                newSkinLine += (idSkin.ToString() + "|");
            }
            newSkinLine = newSkinLine.TrimEnd('|');
        }
        else
        {
            newSkinLine = ((int)skinBuy[0]).ToString();
        }
        PlayerPrefs.SetString("buyThemes", newSkinLine);
    }

    public static void SetBuySkinBackground(List<Enums.SkinGraphics> skinBuy) {
        string newSkinLine = string.Empty;
        if (skinBuy.Count > 1)
        {
            for (int i = 0; i < skinBuy.Count; i++)
            {
                int idSkin = (int)skinBuy[i];
                newSkinLine += (idSkin.ToString() + "|");
            }
            newSkinLine = newSkinLine.TrimEnd('|');
        }
        else
        {
            newSkinLine = ((int)skinBuy[0]).ToString();
        }
        PlayerPrefs.SetString("buyBackground", newSkinLine);
    }

    /// <summary>
    /// Writing "buyChips" makes GetBuySkinChips stop reading the "Theme" string from then on.
    /// </summary>
    public static void SetBuySkinChips(List<Enums.SkinGraphics> skinBuy) {
        string newSkinLine = string.Empty;
        if (skinBuy.Count > 1)
        {
            for (int i = 0; i < skinBuy.Count; i++)
            {
                int idSkin = (int)skinBuy[i];
                newSkinLine += (idSkin.ToString() + "|");
            }
            newSkinLine = newSkinLine.TrimEnd('|');
        }
        else
        {
            newSkinLine = ((int)skinBuy[0]).ToString();
        }
        PlayerPrefs.SetString("buyChips", newSkinLine);
    }

    public static void SetSelectSkinThemes(Enums.SkinGraphics value) {
        PlayerPrefs.SetInt("selectThemes", (int)value);
    }

    public static void SetSelectSkinBackground(Enums.SkinGraphics value)
    {
        PlayerPrefs.SetInt("selectBackground", (int)value);
    }

    /// <summary>
    /// Same '|' format as the bought lists, and writing "selectChips" makes GetSelectSkinChips stop
    /// using "Theme".
    /// </summary>
    public static void SetSelectSkinChips(List<Enums.SkinNode> listSkin) {
        string newSkinLine = string.Empty;
        if (listSkin.Count > 1)
        {
            for (int i = 0; i < listSkin.Count; i++)
            {
                int idSkin = (int)listSkin[i];
                newSkinLine += (idSkin.ToString() + "|");
            }
            newSkinLine = newSkinLine.TrimEnd('|');
        }
        else
        {
            newSkinLine = ((int)listSkin[0]).ToString();
        }
        PlayerPrefs.SetString("selectChips", newSkinLine);
    }

    public static void SetBestScore(Enums.ModeGame mode, int score) {
        PlayerPrefs.SetInt("best_score" + GetNameFromMode(mode), score);
    }
    #endregion

    #region Dynamic Get\Set

    public void SM_setBonus() {
        PlayerPrefs.SetInt("bonus", 1);
    }
    public void SM_setThemes( ) {
    }




    /// <summary>
    /// The reserve score is always saved first, even when clearing. A clear stores "0", the same
    /// value SM_getMapReserv returns when nothing was saved, so a cleared slot and an empty slot
    /// read alike.
    /// </summary>
    public void SM_setMapReserv(Enums.ModeGame _mode, bool isClear = false) {
        SM_setReservScore(_mode, StaticUserData.score);

        if (isClear) {
            PlayerPrefs.SetString("MapReserv" + GetNameFromMode(_mode), "0");
            return;
        }


        string tmp_map = string.Empty;
		Node[,] tmp_nodes = Generator.GetInstance().mapNodes;
        // Rows on the outside (y) and columns inside (x), read as mapNodes[x, y]. Each color int
        // is followed by '^', so a 2x2 map gives something like "1^0^3^2^" with a trailing
        // separator.
        for (int i = 0; i < FieldConst.maxMapSizeY; i++) {
            for (int j = 0; j < FieldConst.maxMapSizeX; j++) {
				tmp_map += (int)tmp_nodes[j,i].colorNode + "^";
            }
		}
        PlayerPrefs.SetString("MapReserv" + GetNameFromMode(_mode), tmp_map);
    }

	/// <summary>
	/// Saves the left, bottom and right figure groups' current values as three ints joined by '^',
	/// such as "4^0^7", with no trailing separator. isClear writes "0" instead.
	/// </summary>
	public void SM_setFigureReserv(Enums.ModeGame _mode, bool isClear = false) {
        if (isClear) {
            PlayerPrefs.SetString("FigureReserv" + GetNameFromMode(_mode), "0");
            return;
        }

		string tmp_save = string.Empty;
		tmp_save += (int)Generator.GetInstance().figure_group_left.current + "^";
		tmp_save += (int)Generator.GetInstance().figure_group_bottom.current + "^";
		tmp_save += (int)Generator.GetInstance().figure_group_right.current;
        PlayerPrefs.SetString("FigureReserv" + GetNameFromMode(_mode), tmp_save);
    }

    public void SM_setReservScore(Enums.ModeGame _mode, int _score) {
        PlayerPrefs.SetInt("ScoreReserv" + GetNameFromMode(_mode), _score);
    }

    public int SM_getReservScore(Enums.ModeGame _mode) {
        return PlayerPrefs.GetInt("ScoreReserv" + GetNameFromMode(_mode), 0);
    }
        
    /// <summary>
    /// A 0/1 flag: 0 until SM_setBonus writes 1.
    /// </summary>
    public int SM_getBonus() {
        return PlayerPrefs.GetInt("bonus", 0);
    }

    /// <summary>
    /// The default has nine comma-separated entries with only the first set to "2".
    /// Themes_Panel.Init splits this string by index.
    /// </summary>
    public string SM_getThemes() {
        return PlayerPrefs.GetString("Theme", "2,0,0,0,0,0,0,0,0");
    }
        
    public string SM_getMapReserv(Enums.ModeGame _mode) {
        return PlayerPrefs.GetString("MapReserv" + GetNameFromMode(_mode), "0");
    }

    public string SM_getFigureReserv(Enums.ModeGame _mode) {
        return PlayerPrefs.GetString("FigureReserv" + GetNameFromMode(_mode), "0");
    }

    #endregion

    /// <summary>
    /// Maps each mode to the suffix used in per-mode keys. Any other mode logs an error and falls
    /// back to "Classic", which means it reads and writes Classic's saved data.
    /// </summary>
    static string GetNameFromMode(Enums.ModeGame _mode) {
        switch (_mode) {
            case Enums.ModeGame.CLASSIC:
                return "Classic";
            case Enums.ModeGame.BARK_BEETLE:
                return "Barkbeetle";
            case Enums.ModeGame.BREAKE:
                return "Breake";
            case Enums.ModeGame.TELEPORT:
                return "Teleport";
			case Enums.ModeGame.DAYNIGHT:
				return "DayNight";
			case Enums.ModeGame.NET:
				return "NET";
		default:
                Debug.LogError("Error: no GetNameFromMode");
                return "Classic";
        }
    }
}

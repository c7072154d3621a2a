/*
 * Scene singleton for the sprites and colors of node skins, and for theme and background previews.
 * Awake puts itself in both static fields, so lookups through myAddres or GetInstance are null
 * until it has run. GetSpriteByColor and GetAllSpriteSkin scan listSkinDatas for entries that
 * match the skin. GetSkinePreview picks the theme or background list by a char code and searches
 * it by skin id.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SkinsData
{
	public Enums.SkinNode skinNode;//важно id совпадали с листом скинов в сейве
	public Sprite red_sp;
	public Sprite blue_sp;
	public Sprite yellow_sp;
	public Sprite green_sp;
}

[System.Serializable]
public class SkinsGraphics
{
	public Enums.SkinGraphics idSkin;
	public Sprite imagePreview;
}

public class GraphicsResources : MonoBehaviour
{
	public static GraphicsResources myAddres;
	public List<SkinsData> listSkinDatas = new List<SkinsData>();
	[Space]
	[SerializeField]
	private List<SkinsGraphics> listSkinTheme= new List<SkinsGraphics>();
	[SerializeField]
	private List<SkinsGraphics> listSkinBackground = new List<SkinsGraphics>();

	public Sprite center_sp;

	[Space]
	public Color color_green;
	public Color color_blue;
	public Color color_yellow;
	public Color color_red;

	public Sprite empty_sp;

	private static GraphicsResources instance;
	public static GraphicsResources GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		myAddres = this;
		instance = this;
	}

	public Sprite GetSpriteByColor(Enums.SkinNode _skinNode, Enums.ColorNode _colorNode)
	{
		// GREY returns the shared center sprite, whatever the skin.
		if(_colorNode == Enums.ColorNode.GREY)
		{
			return center_sp;
		}
		foreach (SkinsData skinItem in listSkinDatas)
		{
			if(skinItem.skinNode == _skinNode)
			{
				if(_colorNode == Enums.ColorNode.BLUE)
					return skinItem.blue_sp;
				else if(_colorNode == Enums.ColorNode.RED)
					return skinItem.red_sp;
				else if(_colorNode == Enums.ColorNode.YELLOW)
					return skinItem.yellow_sp;
				else if(_colorNode == Enums.ColorNode.GREEN)
					return skinItem.green_sp;
			}
		}
		// Null when no entry matches the skin, or when the color is none of the four handled.
		return null;
	}
	//Нужно для корректного показа скинов в магазине
	public List<Sprite> GetAllSpriteSkin(Enums.SkinNode _skinNode)
	{
		// Order is blue, red, yellow, green for each matching entry. Duplicate skin entries add
		// four sprites each, and no match gives an empty list.
		List<Sprite> spList = new List<Sprite>();
		foreach (SkinsData skinItem in listSkinDatas)
		{
			if(skinItem.skinNode == _skinNode)
			{
				spList.Add(skinItem.blue_sp);
				spList.Add(skinItem.red_sp);
				spList.Add(skinItem.yellow_sp);
				spList.Add(skinItem.green_sp);
			}
		}
		return spList;
	}



	public Color GetColorByType(Enums.ColorNode _colorNode)
	{
		if(_colorNode == Enums.ColorNode.GREEN)
			return color_green;
		if(_colorNode == Enums.ColorNode.BLUE)
			return color_blue;
		if(_colorNode == Enums.ColorNode.YELLOW)
			return color_yellow;
		if(_colorNode == Enums.ColorNode.RED)
			return color_red;

		// Any other color, including GREY, falls back to green.
		return color_green;
	}

	public Sprite GetSkinePreview(char whoNeeds, Enums.SkinGraphics skin)
	{
		// 'T' searches the theme list; any other char searches the background list. No match logs
		// an error and returns null.
		if(whoNeeds == 'T')
		{
			foreach (SkinsGraphics item in listSkinTheme)
			{
				if(item.idSkin == skin)
				{
					return item.imagePreview;
				}
			}
		}
		else
		{
			foreach (SkinsGraphics item in listSkinBackground)
			{
				if(item.idSkin == skin)
				{
					return item.imagePreview;
				}
			}
		}
		Debug.LogError("GetSkinePreview: no SkinNode");
		return null;
	}
}

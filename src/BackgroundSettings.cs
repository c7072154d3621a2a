/*
 * Holds serialized renderers and swaps in background and theme sprites loaded from Resources by
 * skin index plus one. It toggles between a single theme renderer and a two-player group. The
 * single-player SetTheme and SetBackground also store the choice in StaticUserData. The two-player
 * SetTheme overloads read each Photon player's theme and place both renderers. SetStartFild and
 * SetEndFild tint the two field renderers according to the local player ID.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

[System.Serializable]
public class BackgroundSettings
{
	[SerializeField]
	private SpriteRenderer rendererBackground;

	[Space]
	[SerializeField]
	private SpriteRenderer rendererSPTheme;

	[Space]
	[SerializeField]
	private GameObject objMultiPlayer;

	[SerializeField]
	private List<SpriteRenderer> rendererMPTheme;
	[SerializeField]
	private List<SpriteRenderer> rendererMPFild;

	/// <summary>
	/// Heights are indexed by zero-based theme number. The list has ten entries, so an index past 9
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	private List<float> posYSPTheme = new List<float>(){ 	1f, 
															0.935f, 
															0.78f, 
															1.01f, 
															0.97f, 
															1.235f,
															1.08f,
															0.98f,
															1.11f,
															1.33f};

	public void SetBackground(Enums.SkinGraphics skin)
	{
		StaticUserData.SkinBackground = skin;
		// Resource names start at 1, so enum value 0 loads "Graphic/Background/1".
		int id = (int)skin +1;
		Sprite spr = Resources.Load<Sprite>(string.Format("Graphic/Background/{0}", id.ToString()));
		rendererBackground.sprite = spr;
	}

	public void SwitchMultiSingle(bool isSingle = true)
	{
		//сингл
		if(isSingle)
		{
			// A switch happens only when the multiplayer object's state disagrees with the
			// request. The single theme renderer is toggled with it and is never checked on its
			// own.
			if(objMultiPlayer.activeSelf)
			{
				rendererSPTheme.gameObject.SetActive(true);
				objMultiPlayer.SetActive(false);
			}
		}
		//мульт
		else
		{
			if(!objMultiPlayer.activeSelf)
			{
				rendererSPTheme.gameObject.SetActive(false);
				objMultiPlayer.SetActive(true);
			}
		}
	}

	public void SetTheme(Enums.SkinGraphics skin)
	{
		SwitchMultiSingle(true);
		StaticUserData.SkinThemes = skin;
		int id = (int)skin+1;
		rendererSPTheme.sprite = Resources.Load<Sprite>(string.Format("Graphic/Theme/{0}", id.ToString()));
		// Position uses the raw enum index, while the sprite name above uses the index plus one.
		SetThemePosition(rendererSPTheme, (int)skin);
	}

	public void SetTheme(PhotonPlayer playerLocal, PhotonPlayer playerNet)
	{
		// Slots are indexed by Photon player ID minus one, so player 1's theme always lands in
		// slot 0. This needs IDs 1 and 2, which NetGame keeps by closing the room at the match start.
		List<int> idSkinTheme = new List<int>(){1,1};

		PhotonPlayer iAmPl1 			= PhotonNetwork.player;
		PhotonPlayer iAmPl2 			= PhotonNetwork.player.GetNext();
		idSkinTheme[iAmPl1.ID - 1] = iAmPl1.GetTheme();
		idSkinTheme[iAmPl2.ID - 1] = iAmPl2.GetTheme();

		SetTheme(idSkinTheme[0], idSkinTheme[1]);
	}

	public void SetTheme(int idSkinPlayer1, int idSkinPlayer2)
	{
		SwitchMultiSingle(false);
		// Positions are set before the increments, so they use the zero-based index while the
		// sprite names use one-based numbers.
		SetThemePosition(rendererMPTheme[0], idSkinPlayer1);
		SetThemePosition(rendererMPTheme[1], idSkinPlayer2);

		idSkinPlayer1++;
		idSkinPlayer2++;
		rendererMPTheme[0].sprite = Resources.Load<Sprite>(string.Format("Graphic/Theme/{0}", idSkinPlayer1.ToString()));
		rendererMPTheme[1].sprite = Resources.Load<Sprite>(string.Format("Graphic/Theme/{0}", idSkinPlayer2.ToString()));
	}

	//выставляем высоту темы по её номеру
	private void SetThemePosition(SpriteRenderer theme, int idTheme)
	{
		Transform tr = theme.GetComponent<Transform>();
		Vector3 pos = tr.localPosition;
		pos.y = posYSPTheme[idTheme];
		tr.localPosition = pos;
	}

	public void SetStartFild()
	{
		Color turn_on = new Color(1,1,1,1);
		Color turn_off = new Color(0,0,0,1);
		// Player 1 shows field 0 white and field 1 opaque black; any other ID gets the reverse.
		if(PhotonNetwork.player.ID == 1)
		{
			rendererMPFild[0].color = turn_on;
			rendererMPFild[1].color = turn_off;
		}
		else
		{
			rendererMPFild[1].color = turn_on;
			rendererMPFild[0].color = turn_off;
		}
	}
	
	public void SetEndFild()
	{
		if(PhotonNetwork.player.ID == 1)
		{
			// DOTween fades the field darkened in SetStartFild back to opaque white over 2.5
			// seconds.
			rendererMPFild[1].DOColor(new Color(1,1,1,1), 2.5f);
		}
		else
		{
			rendererMPFild[0].DOColor(new Color(1,1,1,1), 2.5f);
		}
	}
}

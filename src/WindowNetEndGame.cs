/*
 * End-of-match window for a network game that shows both players' results, the rewards earned and
 * an optional bonus panel. Show picks the outcome from its parameter: a negative value means the
 * local player lost and the opponent won, any other value means the reverse. It then fills both
 * result panels, the reward panel and the bonus panel to match. Rewards come from
 * NetGame.myAddres, and a win adds the end-game bonus to the victory rewards. SetPanelBonus arms
 * the bonus flag and Button_ClickBonus clears it; the other buttons hand control to UICore.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WindowNetEndGame : UIWindow {

	[Header("Managers Net Player")]
	[SerializeField] private Text netPlayerResultGame;
	[SerializeField] private Text netPlayerLabelNick;
	[SerializeField] private Text netPlayerLabelScore;

	[Header("Managers Local Player")]
	[SerializeField] private Text labelResultGame;
	[SerializeField] private Text scoreLocalPlayer;

	[Space(10f)]
	[SerializeField] private GameObject panelBonus;

	[Header("Managers Panel Reward")]
	[SerializeField] private RectTransform panelRewardTransform;
	[SerializeField] private PanelReward panelReward;

	[Space(5f)]
	[SerializeField] private string textLabelResultVictory = "Winner!!!";
	[SerializeField] private string textLabelResultGameOver = "Defeats:";

	[Space(5f)]
	[SerializeField] private string textLocalResultVictory = "Victory!!!";
	[SerializeField] private string textLocalResultGameOver = "Game Over";

	/// <summary>
	/// True only while a bonus panel is shown and has not yet been clicked.
	/// </summary>
	private bool notClickBonus = true;

	public override void Show(int parm = -1){
		Show();

		// A negative parm, including the default -1, means the local player lost: the opponent is
		// shown as winner, game-over rewards apply and there is no bonus.
		if (parm < 0){

			SetUILocalPlayer(true);
			SetUINetPlayer(false);

			SetReward(NetGame.myAddres.RewardsGameOver);

			SetPanelBonus(false);
		
		}else{

			SetUILocalPlayer(false);
			SetUINetPlayer(true);

			// The win reward is the victory rewards plus the end-game bonus, built in a new
			// RewardsForGame.
			RewardsForGame r = new RewardsForGame(NetGame.myAddres.RewardsVictory);
			r.AddRewards( NetGame.myAddres.GetEndGameBonus() );
			SetReward(r);

			SetPanelBonus( NetGame.myAddres.IsBonusGame );

		}

	
	}

	public override void Close(){
		panelReward.HideLabel();
		base.Close();
	}

	/// <summary>
	/// With gameOver true the local panel shows the game-over text, otherwise the victory text; the
	/// score line reads the local PhotonPlayer's score in both cases.
	/// </summary>
	private void SetUILocalPlayer(bool gameOver = false){

		if (gameOver){
			this.labelResultGame.text = this.textLocalResultGameOver;
		}else{
			this.labelResultGame.text = this.textLocalResultVictory;
		}

		PhotonPlayer pp = PhotonNetwork.player;

		this.scoreLocalPlayer.text = "Score: " + pp.GetScore().ToString();

	}

	private void SetPanelBonus(bool isBonus){

		// Both branches first reset the reward panel to the origin, so the 0.5 s tween always runs
		// from (0,0) down to (0,-150) rather than from wherever an earlier show left it.
		if (isBonus){
			panelRewardTransform.anchoredPosition = Vector2.zero;
			panelBonus.SetActive(true);

			notClickBonus = true;
			panelRewardTransform.DOAnchorPos(new Vector2(0f, -150f), 0.5f);
		}else{
			panelRewardTransform.anchoredPosition = Vector2.zero;
			panelBonus.SetActive(false);

			notClickBonus = false;
		}
	}
	
	private void SetUINetPlayer(bool gameOver = false){

		if (gameOver){
			this.netPlayerResultGame.text = this.textLabelResultGameOver;
		}else{
			this.netPlayerResultGame.text = this.textLabelResultVictory;
		}

		// The opponent of the match, who may have left the room already.
		PhotonPlayer pp = NetGame.myAddres.Opponent;

		this.netPlayerLabelNick.text = pp.NickName;
        this.netPlayerLabelScore.text = "Score: " + pp.GetScore().ToString();
    }

	private void SetReward(RewardsForGame rewards){

		// The three values are set without animation; SetRewardAnim sets the same three with
		// animation, 0.25 s apart, so the last one starts 0.5 s in.
		panelReward.SetHeart(rewards.heart, false);
		panelReward.SetCrystal(rewards.crystal, false);
		panelReward.SetRotate(rewards.rotation, false);

	}

	private IEnumerator SetRewardAnim(RewardsForGame rewards){

		panelReward.SetHeart(rewards.heart, true);
		yield return new WaitForSeconds(0.25f);
		panelReward.SetCrystal(rewards.crystal, true);
		yield return new WaitForSeconds(0.25f);
		panelReward.SetRotate(rewards.rotation, true);

	}

	void Update(){

		// Space replays the animated rewards using only the victory rewards, without the end-game
		// bonus.
		if (Input.GetKeyDown(KeyCode.Space)){

			RewardsForGame r = new RewardsForGame(NetGame.myAddres.RewardsVictory);

			StartCoroutine("SetRewardAnim", r);

		}

	}

	public void Button_ClickBonus(){

		// Acts once per bonus panel, because the flag stays false until SetPanelBonus(true) runs
		// again.
		if (notClickBonus){

			RewardsForGame r = new RewardsForGame(NetGame.myAddres.RewardsVictory);
			r.AddRewards( NetGame.myAddres.GetEndGameBonus() );

			notClickBonus = false;

		}
		
	}

	public void Button_PlayerSearch(){

		UICore.myAddres.Button_NewPlayerSearch();

	}

	public void Button_BackToMenu(){

		UICore.myAddres.Button_BackToMenuConfirmed();

	}

}

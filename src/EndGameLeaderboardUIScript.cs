/*
 * Wraps LeaderboardActions for the end-game screen. InitLeaderboards builds the entry elements and
 * two buttons, fills the entries with GameKitManager's global names and scores, and caches this
 * object's UIElement. It must run before the other methods, which pass on those cached fields.
 * _curLeaderboard is static, so the selected board is shared by all instances, and
 * ChangeLeaderboards writes the new choice back through its callback.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;
using System.Collections;

public class EndGameLeaderboardUIScript: MonoBehaviour
{
	UILeaderboardItem[] _leaderboardElements;
	UIButton _GCButton;
    UIButton _FBConnectButton;
	UIElement selfElement;
	
	static LeaderboardType _curLeaderboard { get; set; }
	
	public void InitLeaderboards()
	{	
		this._leaderboardElements = LeaderboardActions.InitElements(LeaderboardUIType.endgame, out _GCButton, out _FBConnectButton);	
		
		LeaderboardActions.SetNewScores(Accessor.GameKitManager.GlobalNameAndScores, this._leaderboardElements);
		
		selfElement = this.GetComponent<UIElement>();
	}
	
	public void DeactivateLeaderboards()
	{
		LeaderboardActions.DeactivateLeaderboards(this._leaderboardElements, this._GCButton);
	}
	
	public IEnumerator ChangeLeaderboards()
	{
		yield return StartCoroutine(LeaderboardActions.ChangeLeaderboards(LeaderboardUIType.endgame, _leaderboardElements, this._GCButton, _curLeaderboard, selfElement, (result) => { _curLeaderboard = result; }));
	}
	
	public IEnumerator SwitchScoreAndNames()
	{
		yield return StartCoroutine(LeaderboardActions.SwitchNamesAndScores(_curLeaderboard, _leaderboardElements, this._GCButton));
	}
    
    public IEnumerator FadeOutConnectButton()
    {
        yield return StartCoroutine(_FBConnectButton.Fade(0.7f, 0f));
    }
}

/*
 * Tests the GameCenter service. Start attaches logging handlers to its connection, score and
 * achievement events, then calls Authenticate. OnGUI draws buttons that report, fetch and show
 * achievements and scores.
 */
using UnityEngine;
using GameCenter;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        GameCenter.Service.ConnectionState += GameCenter_ConnectionState;
        GameCenter.Service.ResponseScoresSuccess += GameCenter_ResponseScoresSuccess;
        GameCenter.Service.ResponseScoresFailed += GameCenter_ResponseScoresFailed;
        GameCenter.Service.ResponseAchievementsSuccess += GameCenter_ResponseAchievementsSuccess;
        GameCenter.Service.ResponseAchievementsFailed += GameCenter_ResponseAchievementsFailed;
        GameCenter.Service.Authenticate();
        
    
	}


    /// <summary>
    /// The buttons sit in two fixed 200-pixel columns at x 10 and 220, with rows at y 10, 220 and
    /// 430 and no scaling for screen size.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 200, 200), "Report achievement"))
            GameCenter.Service.ReportAchievement("grp.ufohotseat.achievement.only_hk_usp");

        if (GUI.Button(new Rect(10, 220, 200, 200), "Show achievements"))
            GameCenter.Service.ShowAchievements();

        if (GUI.Button(new Rect(10, 430, 200, 200), "Show leaderboard"))
            GameCenter.Service.ShowLeaderboard();

        if (GUI.Button(new Rect(220, 10, 200, 200), "Get all achievements"))
            GameCenter.Service.RequestAchievements();

        // Scores are requested for the signed-in player's ID from "test_lead", the same table the
        // 50-point report below writes to.
        if (GUI.Button(new Rect(220, 220, 200, 200), "Get all scores"))
            GameCenter.Service.RequestScores(GameCenter.Service.PlayerID, "test_lead");

        if (GUI.Button(new Rect(220, 430, 200, 200), "Post 50 scores to leaderboard"))
            GameCenter.Service.ReportScore(50, "test_lead");
    }

    /// <summary>
    /// Logs the player alias with its online or offline state. Every online report also triggers
    /// ResetAchievements.
    /// </summary>
    void GameCenter_ConnectionState(bool _online)
    {
        Debug.Log(string.Format("{0} player is {1}", GameCenter.Service.PlayerAlias, _online ? "online" : "offline"));

        if (_online)
            GameCenter.Service.ResetAchievements();
    }

    void GameCenter_ResponseScoresSuccess(string _playerID, long _scores, string _categoryID)
    {
        Debug.Log(string.Format("{0} player have {1} scores in {2} table", _playerID, _scores, _categoryID));
    }

    void GameCenter_ResponseScoresFailed(string _playerID, string _error, string _categoryID)
    {
        Debug.LogError(string.Format("Cant retrive scores for player {0} from table {1}: {2}", _playerID, _categoryID, _error));
    }

    /// <summary>
    /// A null array is logged as an error; otherwise each achievement ID gets its own log line.
    /// </summary>
    void GameCenter_ResponseAchievementsSuccess(Achievement[] _Achievements)
    {
        if (_Achievements != null)
        {
            foreach (Achievement a in _Achievements)
                Debug.Log(a.AchievementID);
        }
        else
            Debug.LogError("Cant find achievements");
    }
    void GameCenter_ResponseAchievementsFailed(string _Error)
    {
        Debug.LogError(_Error);
    }
}

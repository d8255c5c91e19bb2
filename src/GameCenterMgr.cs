/*
 * Holds a point leaderboard id and static score-reporting entry points. Only the score-report
 * callback has a body, which logs the result.
 */
using UnityEngine;

public class GameCenterMgr : MonoBehaviour {

	private static string pointLeaderBoardId = "com.cyvovio.rainyspell.pointleaderboard";

	public static void Authenticate ()
	{
	}

	static void HandleAuthentication(bool success)
	{
	}

	public static void ReportScore(long score)
	{
	}

	public static void HandleScoreReported(bool success)
	{
			Debug.Log ("HandleScoreReport success? " + success);
	}
	
}

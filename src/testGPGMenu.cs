/*
 * Activates the Google Play Games platform and signs the local user in, keeping this object across
 * scene loads. Static helpers report a score or open the leaderboard UI for the single leaderboard
 * id. OnLeaderBoard starts a login when the user is signed out. On resume with a signed-in user,
 * the platform is activated again.
 */
using UnityEngine;
using GooglePlayGames;

public class testGPGMenu : MonoBehaviour
{
    private const string achievement = "Your unique achievement id";
    private const string incremental = "Your unique achievement id";
	/// <summary>
	/// Static, so the static helpers can read it; the same id is used for reporting scores and for
	/// showing the board.
	/// </summary>
	private static string leaderboard = "YOUR_LEADERBOARD_ID";

	private static System.Action<bool> yq;
	private static System.Action<bool> yr;
	private static System.Action<bool> ys;
	private static System.Action<bool> yt;
    public int incrementalCount = 5;

    void Start()
    {
        // Survives scene loads, so the pause handler keeps running after scenes change.
        DontDestroyOnLoad(transform.gameObject);

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        // Skips the login prompt when a session already exists.
        if(Social.localUser.authenticated)
            return;
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Debug.Log("You've successfully logged in");
						
            }
            else
            {
                Debug.Log("Login failed for some reason");
            }
        });
        
    }
	
	public static void SummitScore(int _score)
	{
		// Reports only when signed in; unauthenticated calls are dropped without a login attempt,
		// unlike OnLeaderBoard.
		if (Social.localUser.authenticated)
		{
			// Send reported score to authenticated user
			Social.ReportScore(_score, leaderboard, (bool success) => 
			                   { if (success)
				{
				}
				else
				{
					Debug.Log("Login failed for some reason");
				} }
			                   );
		}
	}

	public static void OnLeaderBoard()
	{
		// When signed in, opens the board UI, which relies on Social.Active being the
		// PlayGamesPlatform set by Activate; otherwise it only starts a login, and the board is
		// not shown afterwards.
		if(Social.localUser.authenticated)
		{
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);
		}
		else
			Social.localUser.Authenticate((bool success) => {
			if (success)
			{
				Debug.Log("You've successfully logged in");
			}
			else
			{
				Debug.Log("Login failed for some reason");
			}
		});
		
	}


    void OnApplicationPause(bool pauseStatus)
	{
		// Acts only on resume with an authenticated user; the inner check then returns right after
		// activation.
		if(pauseStatus==false)
		if(Social.localUser.authenticated)
		{
			PlayGamesPlatform.Activate();
			
			if(Social.localUser.authenticated)
				return;
			Social.localUser.Authenticate((bool success) => {
				if (success)
				{
					Debug.Log("You've successfully logged in");
				}
				else
				{
					Debug.Log("Login failed for some reason");
				}
			});
		}
	}

}

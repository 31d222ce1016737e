/*
 * Activates Google Play Games and signs the local user in at start. While UIManager.CalculateTime
 * is exactly zero, it reports UIManager's displayed score to a leaderboard every frame.
 */
using UnityEngine;
using GooglePlayGames;

public class GooglePlayServices : MonoBehaviour
{
    public UIManager UIM;
    // Use this for initialization
    void Start()
    {
        UIM = GameObject.Find("UIManager").GetComponent<UIManager>();
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool Success) =>
        {
        });
    }

    void Update()
    {
        if (UIM.CalculateTime == 0f)
        {
            // long.Parse throws unless ScoreT holds integer text.
            Social.ReportScore(long.Parse(UIM.ScoreT.text), "LEADERBOARD_ID_PLACEHOLDER", (bool Success) =>
            {
            });
        }
    }

    public void Leaderboard()
    {
        Social.ShowLeaderboardUI();
        Debug.Log("Leader!");
    }
}

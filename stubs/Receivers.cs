// Stand-ins for the two message receivers that are not in the scripts: the cash pop-up animation
// ("PlayAnimation") and the leaderboard service ("Score"), which is not rebuilt.
using UnityEngine;

/// <summary>A cash pop-up: records that it played and logs it.</summary>
public class CashPopUp : MonoBehaviour
{
    public int played;

    public void PlayAnimation(int frame)
    {
        played++;
        Debug.Log("[pop-up] " + gameObject.name + " played");
    }
}

/// <summary>The leaderboard: takes the run's HighScore and logs it as reported.</summary>
public class Leaderboard : MonoBehaviour
{
    public float reported = -1;

    public void Score()
    {
        reported = PlayerPrefs.GetFloat("HighScore", 0);
        Debug.Log("[leaderboard] HighScore " + reported.ToString("F1") + " reported");
    }
}

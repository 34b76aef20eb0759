/*
 * Initializes Unity Ads with test mode on and shows a video for a placement when one is ready. The
 * result callback adds 100 to the "MyMoney" funds only when the video finished, and shows an
 * Android message for each outcome.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class VideoReward : MonoBehaviour
{

    [SerializeField]
    public string gameID = "YOUR_UNITY_ADS_GAME_ID";

    public void Awake()
    {
        Advertisement.Initialize(gameID, true);
    }

    public void ShowAd(string zone = "")
    {
        // An empty placement is turned into null so the default placement is used.
        if (string.Equals(zone, string.Empty))
        {
            zone = null;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        // When no ad is ready nothing is shown and the callback never runs.
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }
    }

    private void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                SIS.DBManager.IncreaseFunds("MyMoney", 100);
                AndroidMessage.Create("Reward", "100 coins were added to your balance!");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                AndroidMessage.Create("Ad Skipped", "No reward, sorry!");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                AndroidMessage.Create("Failed", "No video ads!");
                break;
        }
    }
}

/*
 * Initializes Unity Ads on Start and offers static helpers to check readiness and show an ad,
 * where an empty zone means the default placement. ShowAd picks one of two result callbacks: the
 * plain one only logs, while the reward one also grants a reward through GameManager when a
 * logged-in user finishes the ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Uniject;
using Unibill.Impl;
using UnibillMiniJSON;

//Initializing Unity Ads
public class UnityAdsManager : MonoBehaviour
{
	void Start() 
	{
		// The second argument is the test-mode flag, turned off here.
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
	}

	public static bool isInitialized
    {
        get
        {
            return Advertisement.isInitialized;
        }
    }

	public static bool isReady(string zone = null)
    {
        // Empty zone names become null so the default placement is used.
        if (string.IsNullOrEmpty(zone))
        {
            zone = null;
        }

        return Advertisement.isReady(zone);
    }

	/// <summary>
	/// Returns true only to say the show was requested; the outcome arrives later in the chosen
	/// callback.
	/// </summary>
	public static bool ShowAd(string zone = null, bool pauseGameDuringAd = true, bool showRewardVideoAd = false)
    {
        if (string.IsNullOrEmpty(zone))
        {
            zone = null;
        }

        if (!Advertisement.isReady(zone))
        {
            Debug.LogWarning(string.Format("Unable to show ad. The ad placement zone ({0}) is not ready.", (zone == null ? "default" : zone)));
            return false;
        }

        var options = new ShowOptions();
		options.pause = pauseGameDuringAd;

        if (showRewardVideoAd)
        {
            options.resultCallback = HandleShowRewardVideoResult;
        }
        else
        {
            options.resultCallback = HandleShowResult;
        }

		Advertisement.Show(zone, options);
        return true;
    }

    private static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;

            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;

            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

	private static void HandleShowRewardVideoResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");

			//If user is logged in as a guest, don't give the reward
			if (!GameManager.isLoggedInAsGuest)
			{
				MenuManager.instance.NewPopUp("Thank you, Reward sent!");
				
				// The current milliseconds since epoch are passed along with the reward request.
				GameManager.instance.RewardReceiptVerify(BuilderUtils.GetTotalMillisecondsSinceEpoch());
			}
			else
			{
				MenuManager.instance.NewPopUp("Please login to save and spend your coins.");
			}
			break;
			
		// Skipped and failed results give no reward.
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
			
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
}

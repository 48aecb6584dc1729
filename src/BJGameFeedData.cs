/*
 * Posts the first-login and first-win feeds through FeedRequest.seedFeed, each only while its
 * PlayerPrefs flag still reads zero. It then sets that flag to 1 and saves it, so later calls on
 * the same device send nothing.
 */
using UnityEngine;
using GardeVio.Social;

public class BJGameFeedData {
	public const string  firstWinKey = "First Win";
	public const string  firstLoginKey = "First Login";
	/// <summary>
	/// 添加玩家第一次登陆的feed记录。
	/// </summary>
	public static void sendFirstLoginFeed()
	{
		// PlayerPrefs.GetInt returns 0 for a key that was never written, so a fresh install counts
		// as not yet sent.
		if (PlayerPrefs.GetInt(BJGameFeedData.firstLoginKey)==0) {
			FeedRequest.seedFeed(FeedNO.FEED_FIRST_LOGIN, null, "");
			// The flag is set right after the send call and does not depend on what the send
			// returns.
			PlayerPrefs.SetInt(BJGameFeedData.firstLoginKey,1);
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// 添加玩家第一次赢的feed记录。
	/// </summary>
	public static void sendFirstWinFeed()
	{
		if (PlayerPrefs.GetInt(BJGameFeedData.firstWinKey)==0) {
			FeedRequest.seedFeed(FeedNO.FEED_WIN_FIRST, null, "");
			
			PlayerPrefs.SetInt(BJGameFeedData.firstWinKey,1);
			PlayerPrefs.Save();
		}
	}
}

/*
 * Exercises the FBManager object through the Play helpers by clicking its methods, advancing time
 * with Wait and then checking texts, images and leaderboard rows. The cases cover signing in,
 * sharing and signing out, posting and listing a high score, and calls made while signed out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FacebookTests : Play
{
	static int Bars(string board)
	{
		// The count skips children whose GameObject tests false, and Object's bool conversion
		// gives false once an object is destroyed, so rows that were destroyed but not yet removed
		// are not counted.
		return Find(board).transform.Cast<Transform>().Count(t => t.gameObject);
	}

	[Fact]
	public void SignInShowsTheNameAndPictureAndSharingSucceeds()
	{
		Click("FBManager", "FBPanelActivation");
		Assert.True(Shown("NotLoggedIn"));
		Click("FBManager", "FBLogin");
		Assert.Equal(1f, Time.timeScale);
		Wait(0.6f);
		Assert.False(Shown("NotLoggedIn"));
		Assert.Equal("Hello , Sam", Text("FirstName"));
		Assert.Equal(128, Get<Image>("ProfilePic").sprite.texture.width);

		Click("FBManager", "ShareThisGame");
		Assert.Equal("SuccessFull", Text("FBUpdates"));
		Wait(2.1f);
		Assert.False(Shown("FBUpdates"));

		Click("FBManager", "whenLoggingOut");
		Wait(0.6f);
		Assert.True(Shown("NotLoggedIn"));
		Assert.False(Shown("LoggedIn"));
		Click("FBManager", "FBPanelDeactivation");
		Wait(0.6f);
		Assert.False(Shown("FacebookPanel"));
	}

	[Fact]
	public void LeaderboardsListThePostedHighScore()
	{
		Click("FBManager", "FBLogin");
		PlayerPrefs.SetInt("HighScore", 321);
		Click("FBManager", "FBPanelActivation");
		Click("FBManager", "QueryScores");
		// The second query must leave the board with one row, as the assertion below expects, so
		// repeated queries have to replace rows rather than add to them.
		Click("FBManager", "QueryScores");
		Wait(0.6f);
		Assert.Equal(1, Bars("LeaderBoard"));
		Assert.Equal("Sam Runner", Text("FriendName"));
		Assert.Equal("Score : 321", Text("FriendScore"));
		Assert.NotNull(Get<Image>("FriendProfilePic").sprite);

		PlayerPrefs.SetInt("HighScore", 456);
		StartRun();
		// Ending a run with the higher saved score must update that same single row to 456 rather
		// than add a second one.
		Die();
		Assert.Equal(1, Bars("LeaderBoard"));
		Assert.Equal("Score : 456", Text("FriendScore"));
	}

	[Fact]
	public void SignedOutCallsLoadNothing()
	{
		Click("FBManager", "FBPanelActivation");
		Click("FBManager", "GetUserProfilePicture");
		Click("FBManager", "QueryScores");
		Wait(0.6f);
		Assert.False(Shown("LoggedIn"));
		Assert.Equal(string.Empty, Get<FaceBookManager>("FBManager").userFirstNameOBJ.GetComponent<Text>().text);
		// Assert.Empty can enumerate the Transform because it yields its children, so this checks
		// that the leaderboard got no rows.
		Assert.Empty(Get<FaceBookManager>("FBManager").leaderBoardContainer.transform);
	}
}

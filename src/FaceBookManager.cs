/*
 * Manages a Facebook panel through the FB SDK. Awake keeps the object across scene loads, caches
 * UI components and calls FB.Init, and OnHideUnity pauses time while the SDK hides the game.
 * Login, the auth callback and opening the panel while logged in lead to GetUserProfilePicture,
 * which switches to the logged-in view and fetches the picture and first name. Views toggle
 * through paired entry and exit Animator bools, with coroutines that show or hide objects half a
 * second later. Other methods share a feed story, send invites, post HighScore and rebuild the
 * score leaderboard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using System;
using UnityEngine.UI;

public class FaceBookManager : MonoBehaviour
{
    #region UIParts
    public GameObject facebookPanel;
    public GameObject notLoggedInInfo;
    public GameObject loggedInInfo;
    public GameObject userProfilePicOBJ, userFirstNameOBJ;
    public GameObject friendScoresEntry;
    public GameObject leaderBoardContainer;

    /// <summary>
    /// Filled by ScoresCallBackFunc, and each element is cast to a dictionary holding score and
    /// user entries.
    /// </summary>
    private List<object> scoresList;
    private Image profilePicture;
    private Text firstName;
    /// <summary>
    /// Parsed from the /me reply, and AssignFirstName reads its first_name key.
    /// </summary>
    private Dictionary<string, string> profile;

    private Animator panelEntryAnim;
    
    #endregion

    #region Sharing
    public Text fbUpdates;
    //  Relative URLs (URLS with no host specified), will automatically have
    //  the appropriate host added if necessary, so it's fine to put them in as is.
    public string FeedToId = String.Empty; //If null, will go to the logged in user
    public string FeedLink = String.Empty;
    public string FeedLinkName = String.Empty;
    public String FeedLinkCaption = String.Empty;
    public String FeedLinkDescription = String.Empty;
    public String FeedPicture = String.Empty;
    public String FeedMediaSource = String.Empty;
    public string FeedActionName = String.Empty;
    public String FeedActionLink = String.Empty;
    public String FeedReference = String.Empty;
    public bool IncludeFeedProperties = false;

    /// <summary>
    /// Passed to FB.Feed only when IncludeFeedProperties is true.
    /// </summary>
    private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();
    #endregion

    #region Initializing 
    void Awake()
    {
        // This keeps the manager and its pending FB callbacks alive when another scene such as
        // GamePlay loads.
        DontDestroyOnLoad(gameObject);
        firstName = userFirstNameOBJ.GetComponent<Text>();
        profilePicture = userProfilePicOBJ.GetComponent<Image>();
        panelEntryAnim = facebookPanel.GetComponent<Animator>();
        DontDestroyOnLoad(gameObject);
        // SetInit runs when initialization finishes, and OnHideUnity runs whenever the SDK shows
        // or hides the game.
        FB.Init(SetInit, OnHideUnity);
    }

    void SetInit()
    {
        Debug.Log("FB Init Done");
        if (!FB.IsLoggedIn)
        {
            Debug.Log("FB Logged In");
        }
    }

    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // A timeScale of 0 freezes scaled time, so this class's WaitForSeconds coroutines
            // stall until the game is shown again and the timeScale goes back to 1.
            Time.timeScale = 0;
        }
        else
            Time.timeScale = 1f;
    }
    #endregion

    #region FBLogin/LogOut/Profile
    public void FBLogin()
    {
        // Requests the email and publish_actions permissions. AuthCallBack runs whatever the
        // outcome, and GetUserProfilePicture then checks FB.IsLoggedIn.
        FB.Login("email,publish_actions", AuthCallBack);
    }

    void AuthCallBack(FBResult result)
    {
        GetUserProfilePicture();
    }

    public void GetUserProfilePicture()  // Also I combine profie Picture and first name in this method because of qulity time neeeded. :
    {
        if (FB.IsLoggedIn)
        {
            // Both logged-out bools are cleared together, then LoggedInDelay switches to the
            // logged-in view after 0.5 seconds.
            panelEntryAnim.SetBool("loggedoutentry", false);
            panelEntryAnim.SetBool("loggedoutexit", false);
            StartCoroutine(LoggedInDelay(0.5f));
            Debug.Log("FB Login Worked");
            // The picture and name requests are sent back to back and can finish in either order,
            // since each callback fills only its own UI element.
            FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, AssignProfilePicture);
            FB.API("/me?fields=id,first_name", HttpMethod.GET, AssignFirstName);

        }
        else
        {
            Debug.Log("FB Login Failed");
        }
    }

    void AssignProfilePicture(FBResult result)
    {
        // On error the current sprite is left as it is. Otherwise a 128 by 128 sprite is cut from
        // the texture's 0,0 corner, matching the size requested.
        if (result.Error != null)
        {
            Debug.Log("Problem Loading Profile Picture");
            return;
        }
        else
        {
            // Lets store the image into a rect of 128 by 128 pixels
            profilePicture.sprite = UnityEngine.Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2(0, 0));
            
        }
    }

    void AssignFirstName(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("Problem Loading User Name");
            return;
        }
        else
        {
            // The greeting indexes first_name directly, so the parsed profile must contain that
            // key.
            profile =  Util.DeserializeJSONProfile(result.Text);
          
            firstName.text = "Hello , " + profile["first_name"];
        }
    }
    #endregion

    #region Sharing

    public void ShareThisGame()
    {

        Dictionary<string, string[]> feedProperties = null;

        // With IncludeFeedProperties false, null is passed for properties instead of
        // FeedProperties.
        if (IncludeFeedProperties)
        {
            feedProperties = FeedProperties;
        }

        // Named arguments map each inspector field to the matching FB.Feed parameter, and
        // AfterSharingDone runs when the call returns.
        FB.Feed(
        toId: FeedToId,
        link: FeedLink,
        linkName: FeedLinkName,
        linkCaption: FeedLinkCaption,
        linkDescription: FeedLinkDescription,
        picture: FeedPicture,
        mediaSource: FeedMediaSource,
        actionName: FeedActionName,
        actionLink: FeedActionLink,
        reference: FeedReference,
        properties: feedProperties,
        callback: AfterSharingDone
    );

    }

    void AfterSharingDone(FBResult response)
    {
        // The status text is shown, then UpdateInfoDelay hides it after two seconds of scaled
        // time.
        fbUpdates.enabled = true;
        fbUpdates.text = "SuccessFull";
        StartCoroutine(UpdateInfoDelay(2f));
        Debug.Log(response.Text);
    }

    IEnumerator UpdateInfoDelay(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        fbUpdates.enabled = false;
    }
    #endregion

    #region InvitingFriends
    public void InviteFriends()
    {
        // Opens the app request dialog capped at 100 recipients, and AfterInviteDone only writes a
        // log line.
        FB.AppRequest("Come play this Awesome game!", maxRecipients: 100, callback: AfterInviteDone);
    }

    void AfterInviteDone(FBResult result)
    {
        Debug.Log("Invite Done");
    }
    #endregion

    #region HighScoreStuffs
    public void QueryScores()
    {
        // Requests the app's score list with score and user fields, and ScoresCallBackFunc builds
        // the leaderboard from the reply.
        FB.API("/app/scores?fields=score,user.limit(30)", HttpMethod.GET, ScoresCallBackFunc);
    }

    void ScoresCallBackFunc(FBResult result)
    {
        Debug.Log("Scores CallBack : " + result.Text);
        scoresList = Util.DeserializeScores(result.Text);
        // Old bars are destroyed first so each query replaces the board instead of adding to it.
        // Destroy takes effect at the end of the frame, so the old children linger until then.
        foreach (Transform children in leaderBoardContainer.transform) // Destroy the old scores bar before downloading again
        {
            Destroy(children.gameObject);
        }
        foreach (object score in scoresList)
        {
            // Each entry must be a dictionary with score and a user dictionary holding name and
            // id, or these casts and lookups throw.
            var tempScore = (Dictionary<string, object>)score;
            var user = (Dictionary<string, object>)tempScore["user"];
            
            // Spawning them Bars now
            
            GameObject leaderBarObj = Instantiate(friendScoresEntry) as GameObject;
            // Setting transform.parent keeps the world scale, so the local scale is reset to 1
            // afterwards to match the container.
            leaderBarObj.transform.parent = leaderBoardContainer.transform;
            leaderBarObj.transform.localScale = new Vector3(1f, 1f, 1f);
            // The prefab must have children named FriendName, FriendScore and FriendProfilePic
            // carrying the components fetched below.
            Transform tempFriendName = leaderBarObj.transform.Find("FriendName");
            Transform tempScoreName = leaderBarObj.transform.Find("FriendScore");
            Text nameText = tempFriendName.GetComponent<Text>();
            Text scoreText = tempScoreName.GetComponent<Text>(); ;
            nameText.text = user["name"].ToString();
            scoreText.text = "Score : " + tempScore["score"].ToString();
            Transform tempPicName = leaderBarObj.transform.Find("FriendProfilePic");
            Image profilePic = tempPicName.GetComponent<Image>();

            // Each bar sends its own picture request. The delegate captures that iteration's
            // profilePic, so every picture lands on its own bar whatever order the replies come
            // back in.
            FB.API(Util.GetPictureURL(user["id"].ToString(), 128, 128), HttpMethod.GET, delegate(FBResult profilePicResult)
            {
                if (profilePicResult.Error != null)
                {
                    Debug.Log("Problem Loading Profile Picture");
                    return;
                }
                else
                {
                    profilePic.sprite = UnityEngine.Sprite.Create(profilePicResult.Texture, new Rect(0, 0, 128, 128), new Vector2(0, 0));
                }
            });
        }


        
        
    }

    public void SetYourScore()  //http://developers.facebook.com/docs/games/scores#publishing_multiple  for multiple scores
    {
        var scoreData = new Dictionary<string, string>();
        // Posts the stored HighScore as a string field, 0 when the key is unset, and the callback
        // only logs the reply.
        scoreData["score"] = PlayerPrefs.GetInt("HighScore").ToString();
        FB.API("me/scores", HttpMethod.POST, delegate(FBResult result)
        {
            Debug.Log("Scores Result : " + result.Text);
        }, scoreData);
    }

    #endregion

    #region PanelStuffs

    public void FBPanelActivation()
    {
        facebookPanel.SetActive(true);
        // FB.IsLoggedIn picks which info object and bool pair to use. The logged-in branch also
        // posts the score and refreshes the picture and name.
        if (FB.IsLoggedIn)
        {
            loggedInInfo.SetActive(true);
            panelEntryAnim.SetBool("loggedinentry", true);
            panelEntryAnim.SetBool("loggedinexit", false);
            SetYourScore();
            GetUserProfilePicture();
        }
        else
        {
            notLoggedInInfo.SetActive(true);
            panelEntryAnim.SetBool("loggedoutentry", true);
            panelEntryAnim.SetBool("loggedoutexit", false);
        }
        
    }

    public void FBPanelDeactivation()
    {
        // This checks the same login state as activation, so the exit bool belongs to the pair
        // that was set on entry.
        if(FB.IsLoggedIn)
        {
            panelEntryAnim.SetBool("loggedinentry", false);
            panelEntryAnim.SetBool("loggedinexit", true);
        }
        else
        {
            panelEntryAnim.SetBool("loggedoutentry", false);
            panelEntryAnim.SetBool("loggedoutexit", true);
        }
        // animDelay reads FB.IsLoggedIn again after 0.5 seconds to choose which info object to
        // hide before hiding the panel.
        StartCoroutine(animDelay(0.5f));
    }

    public void whenLoggingOut()
    {
        // FB.IsLoggedIn is read right after Logout to choose between switching to the logged-out
        // view and logging a failure.
        FB.Logout();
        if (!FB.IsLoggedIn)
        {
            // Both logged-in bools are cleared before LoggedOutDelay sets the logged-out entry
            // bool, the mirror of the login path in GetUserProfilePicture.
            panelEntryAnim.SetBool("loggedinentry", false);
            panelEntryAnim.SetBool("loggedinexit", false);
            StartCoroutine(LoggedOutDelay(0.5f));
            Debug.Log("FB Logout Worked");
        }
        else
        {
            Debug.Log("FB Logout Failed");
        }
    }

    IEnumerator animDelay(float animTime)
    {
        yield return new WaitForSeconds(animTime);
        if (FB.IsLoggedIn)
        {
            loggedInInfo.SetActive(false);
        }
        else
        {
            notLoggedInInfo.SetActive(false);
        }
        facebookPanel.SetActive(false);
    }

    IEnumerator LoggedInDelay(float animTime)
    {
        // After the wait the logged-out info is hidden, the logged-in info is shown and its entry
        // bool is set, and LoggedOutDelay does the reverse.
        yield return new WaitForSeconds(animTime);
        notLoggedInInfo.SetActive(false);
        loggedInInfo.SetActive(true);
        panelEntryAnim.SetBool("loggedinentry", true);
        panelEntryAnim.SetBool("loggedinexit", false);
    }

    IEnumerator LoggedOutDelay(float animTime)
    {
        yield return new WaitForSeconds(animTime);
        loggedInInfo.SetActive(false);
        notLoggedInInfo.SetActive(true);
        panelEntryAnim.SetBool("loggedoutentry", true);
        panelEntryAnim.SetBool("loggedoutexit", false);
    }


    #endregion
}

/*
 * Hands this scene's leaderboard container and friend-entry object to the FaceBookManager on the
 * object tagged FBManager during Awake. At Start, if FB reports a logged-in user, it submits the
 * player's score and then queries the scores.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayFacebook : MonoBehaviour {
    FaceBookManager fbManager; // Reference to the Facebook Manager

    public GameObject leaderBoard;
    public GameObject friendsEntry;

    // Use this for initialization
    void Awake()
    {
        // An object tagged FBManager must exist when this Awake runs, or the lookup has nothing to
        // read the component from.
        fbManager = GameObject.FindWithTag("FBManager").GetComponent<FaceBookManager>();
        fbManager.leaderBoardContainer = leaderBoard;
        fbManager.friendScoresEntry = friendsEntry;

    }

    void Start()
    {
        if (FB.IsLoggedIn)
            GetAndSetScores();
    }


    public void GetAndSetScores()
    {
        fbManager.SetYourScore();
        fbManager.QueryScores();
    }
}

/*
 * One row in the friends list. UserID can only be set, and the remove and challenge buttons pass
 * the stored id to the friends-list controller.
 */
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

public class UIFRIEND : MonoBehaviour
{
    
    
    
    string userID;

    public string UserID
    {
        set
        {
            userID = value;
            
        }
    }
    public UIControllerFriendsList Controller;
    
    public void ButtonRemoveFriend()
    {
        print("REMOVE FRIEND");
        Controller.removeFriendwithID(userID);
    }
    public void ButtonChallengeFriend()
    {
        print("CHALLENGE FRIEND");
        Controller.defyUserID(userID);
    }
}

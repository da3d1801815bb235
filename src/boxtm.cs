/*
 * Fills a two-seat box of usernames and colors the local player's name with control.mycolor[0]. A
 * seat counts as empty when its text is empty, and empty() clears both seats, their colors and the
 * result.
 */
using UnityEngine;
using UnityEngine.UI;

public class boxtm : MonoBehaviour {
    public Text[] username;
    public Image[] avatar;
    public Text result;
    public GameObject[] taj;
    public controler control;
	

	/// <summary>
	/// With two names, both seats are overwritten. With user2 null, user1 goes into the first empty
	/// seat, and if both seats then match, the second is cleared; for example, seat 0 holding "a"
	/// plus user1 "a" fills seat 1 with "a" and then resets it to empty and white.
	/// </summary>
	public void set(string user1 , string user2){

        if (user2 != null)
        {
            username[0].text = user1;
            username[1].text = user2;
            if (user1 == control.username.username)
            {
                username[0].color = control.mycolor[0];
            }
            if (user2 == control.username.username)
            {
                username[1].color = control.mycolor[0];
            }

        }
        else
        {
            if (username[0].text == string.Empty)
            {
                username[0].text = user1;
                if (user1 == control.username.username)
                {
                    username[0].color = control.mycolor[0];
                }
            }
            else if (username[1].text == string.Empty)
            {
                username[1].text = user1;
                if (user1 == control.username.username)
                {
                    username[1].color = control.mycolor[0];
                }
            }

            if (username[0].text == username[1].text)
            {
                username[1].text = string.Empty;
                username[1].color = Color.white;

            }
        
        
        
        
        }
	}
	

    /// <summary>
    /// Fills only the second seat, and only while it is empty.
    /// </summary>
    public void set2(string user2)
    {
        if (username[1].text == string.Empty)
        {
            username[1].text = user2;
            if (user2 == control.username.username)
            {
                username[1].color = control.mycolor[0];
            }
        }
    }
	public void empty(){
		username [0].text = string.Empty;
		username [1].text = string.Empty;
        username[0].color = Color.white;
        username[1].color = Color.white;
        result.text = string.Empty;
    }

	public bool full(){
		if (username [1].text == string.Empty || username [0].text == string.Empty) {
			return false;
		} else {
			return true;		
		}
	}

    /// <summary>
    /// Returns the seat holding user, 1 or 2, or 0 if neither holds it; seat 1 is checked first, so
    /// it wins when both seats match.
    /// </summary>
    public int Pose(string user)
    {
        if (username[0].text == user)
        {
            return 1;
        }
        if (username[1].text == user)
        {
            return 2;
        }
        return 0;
    }
   
}

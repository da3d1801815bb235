/*
 * Shows an incoming room invitation (name, hand, cheap value and avatar) and handles the reply.
 * yes joins the stored room through control.checkroomf2 and hides two panels. no sends a
 * "transferyouno" message through control.webs. set must run before yes, because roomname is
 * filled only there.
 */
using UnityEngine;
using UnityEngine.UI;

public class invitebox : MonoBehaviour
{
    public Text username;
    public Text hand;
    public avatarobj avatar;
    public Text cheap;
    string usernameV,handV,cheapV,roomname;
    public controler control;
    public Canvas can;
    public void set(string Username,string Hand,string Avatar,string Cheap,string Roomname)
    {
        username.text=Username;
        cheap.text="cheap: "+Cheap;
        avatar.set(Avatar);
        hand.text="hand: "+Hand;
        usernameV=Username;
        cheapV=Cheap;
        handV=Hand;
        roomname=Roomname;
    }
    public void yes()
    {
        control.checkroomf2(control.lastroombox,roomname);
        control.gpt[85].SetActive(false);
        control.gpt[86].SetActive(false);
    }
    public void no()
    {
         // user1 is the controller's other username and user2 the local username, not the name
         // stored by set.
         control.webs.SendData("{'key':'" +
                                         "transferyouno" +
                                         "'"+"," +
                                          "'user1':'" +
                                          control.otherusername.username +
                                         "'," +
                                          "'user2':'" +
                                          control.username.username +
                                          "'}");
    }
    public void invite_alarm()
    {
        // gpt[43] is activated while this canvas is disabled, and the canvas is enabled again
        // right after.
        can.enabled=false;
        control.gpt[43].SetActive(true);
        can.enabled=true;
    }
    public void off_alarm()
    {
        control.gpt[43].SetActive(false);
    }
}

using System;

/// <summary>
/// One player's account and game state: the signed-in player (controler.username) or the opponent
/// (controler.otherusername). username stays null until a login answer fills it.
/// </summary>
[Serializable]
public class userinfo {
	public string username;
	public string password;
	public string passwordchange;
	public string email;
	public string mobile;
	public string avatar;
	public string reconnect;
	public int money;
	public int level;
	public int win;
	public int play;
	// Seconds left to come back after a disconnect; it runs down while timebankcontrol is set.
	public float timebank;
	public bool timebankcontrol;
	public bool dis1;
	public bool dis2;
	public int beepphoton;
	public int beepcontrolphoton;
}

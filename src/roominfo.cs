using System;

/// <summary>
/// The room being played (controler.roomname): its name, price (money, as the server sends it), rake and the hands of the match.
/// </summary>
[Serializable]
public class roominfo {
	public string name;
	public string hash;
	public string money;
	public int comm;
	public int roomnumber;
	public int gamenumber;
	public int totalhand;
	public int nowhand;
	public int mywinhand;
	public int otherwinhand;
}

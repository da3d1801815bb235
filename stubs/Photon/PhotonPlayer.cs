// Stand-in for Photon (the multiplayer host of the tournament rooms): a player has a name, and a room lists its players.
// No Photon server is reached: the room is kept here, filled by JoinOrCreateRoom for this player and by Join for the
// players that Photon's server would list beside it (the host or a test plays that part).
using System.Collections.Generic;

public class PhotonPlayer
{
	public string name;

	public PhotonPlayer(string name)
	{
		this.name = name;
	}
}

public static class PhotonNetwork
{
	public static string playerName = string.Empty;
	public static string roomName;
	static List<PhotonPlayer> players = new List<PhotonPlayer>();

	// the players in the room, this one among them, in the order they joined
	public static PhotonPlayer[] playerList
	{
		get { return players.ToArray(); }
	}

	public static void JoinOrCreateRoom(string room)
	{
		roomName = room;
		Join(playerName);
	}

	// another player joins the room this player is in
	public static void Join(string name)
	{
		players.Add(new PhotonPlayer(name));
	}

	public static void LeaveRoom()
	{
		players.Clear();
		roomName = null;
	}
}

using System;

/// <summary>
/// The game being watched (controler.observerinfo), as the players' map message names it: player 1 is the one who sent the map.
/// </summary>
[Serializable]
public class mapinfo {
	public string username1;
	public string username2;
	public string level1;
	public string level2;
	public string color1;
	public string color2;
	public string nowturn;
	public bool MapIsReady;
}

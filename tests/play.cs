// One game as the host example runs it: the host's scene, a server stand-in on 127.0.0.1 (a second one for the
// crash game when asked), and frames run in real time so that answers come in between them.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class play : IDisposable
{
	public readonly server.relay server;
	public server.relay crash;
	public readonly controler c;
	public readonly string address;

	public const string information = "information {'key':'information','active':'1','version':'1.0','game':'backgammon','server1':'ws://127.0.0.1:{port}/','server3':'http://127.0.0.1:{port}','serverenfegar':'ws://127.0.0.1:{crash}/','tm':'1','invitelink':'http://invite/','downloadlink':'http://download','code1':'','filmlink':'{http}/film/','hashsite':'','guidsite':'','code3':'','Emaxbet':'10000','Eminbet':'100','timereconnect':'30','actcasino':'0','actwaitting':'1','poyanact':'1','img1':'','img2':'','img3':'','img1link':'','img2link':'','img3link':''}";

	public play(string info = information)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		PhotonNetwork.LeaveRoom();
		int port = free();
		int crashport = free();
		server = global::server.relay.Start(port);
		address = "http://127.0.0.1:" + port;
		queue(info.Replace("{port}", port.ToString()).Replace("{crash}", crashport.ToString()).Replace("{http}", address));
		crashaddress = "ws://127.0.0.1:" + crashport + "/";
		c = scene.build(address);
		until(() => c.webs.websaddress != null || Engine.errors.Count > 0 || c.alarm.tx.text != "");
	}

	readonly string crashaddress;

	public server.relay startcrash()
	{
		crash = global::server.relay.Start(int.Parse(crashaddress.Split(':')[2].TrimEnd('/')), true);
		return crash;
	}

	static int free()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public void queue(string line)
	{
		server.Command(line);
	}

	// frames in real time for the given seconds
	public void run(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.02f)
		{
			Engine.Step(0.02f);
			Thread.Sleep(2);
		}
	}

	// frames until the condition holds (or the seconds pass in real time); the condition's value
	public bool until(Func<bool> done, float seconds = 5)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < seconds)
		{
			Engine.Step(0.02f);
			Thread.Sleep(5);
		}
		return done();
	}

	// a server message, as the network hands it over
	public void msg(string json)
	{
		c.gameObject.SendMessage("getdata", json);
	}

	public void login(string name = "ali")
	{
		c.inputf[0].text = name;
		c.inputf[1].text = "secret";
		msg("{'key':'login','result':'1','active':'0','money':'5000','level':'250','win':'3','play':'7','reconnect':'0','email':'a@b.c','phone':'09120000000','avatar':'1|0|2|3'}");
		Assert.True(until(() => server.clients == 1));
	}

	// a game as its room's master, white: the opponent reza joins, the server makes the game, the start position stands
	public void game()
	{
		login();
		msg("{'key':'checkmoneygame','result':'1'}");
		queue("gamer {'key':'game','result':'1','gameid':'5','gamenumber':'77','hash':'h1','ramz':'r1'}");
		server.Command("{'key':'newplayer2','master':'ali','username':'reza','turn':'black','nowturn':'white','roomname':'ali','hash':'h1'}");
		Assert.True(until(() => sent("newplayer1").Length > 0, 8));
	}

	// Persian alarm n as the alarm shows it
	public static string fa(int n)
	{
		return new PersianSupportForSilverlight.PersianMaker().ToPersian("هشدار " + n).Replace("\n", string.Empty);
	}

	// what the server was asked for a page, newest last
	public string[] posts(string page)
	{
		return server.Received().Where(l => l.StartsWith("POST /" + page + " ") || l == "POST /" + page).ToArray();
	}

	public string[] sent(string key)
	{
		return server.Received().Where(l => l.StartsWith("WS {'key':'" + key + "'")).ToArray();
	}

	public bool posted(string page)
	{
		return until(() => posts(page).Length > 0);
	}

	public GameObject find(string name)
	{
		return Engine.FindAny(name);
	}

	public string text(string name)
	{
		return find(name).GetComponent<Text>().text;
	}

	public string alarm()
	{
		return c.alarm.tx.text;
	}

	// the board as the game lays it: every row emptied, then each (row index, count, color)
	public void board(string myturn, params (int row, int count, string color)[] rows)
	{
		c.myturn = myturn;
		c.nowturn = myturn;
		c.ingame = true;
		for (int i = 0; i < 26; i++)
		{
			c.rows[i].startb(0, 0, string.Empty);
		}
		c.firstposition[0].GetComponent<row>().startb(0, 0, string.Empty);
		c.firstposition[1].GetComponent<row>().startb(0, 0, string.Empty);
		int white = 0, black = 0;
		foreach (var (r, count, color) in rows)
		{
			row target = r == -1 ? c.firstposition[color == "white" ? 0 : 1].GetComponent<row>() : c.rows[r];
			target.startb(count, color == "white" ? white : black, color);
			if (color == "white") white += count; else black += count;
		}
	}

	public void dice(params int[] d)
	{
		for (int i = 0; i < 4; i++)
		{
			c.dicenumber[i] = i < d.Length ? d[i] : 0;
		}
	}

	public int count(int r)
	{
		return c.rows[r].nownumberpawn();
	}

	// a PNG's first bytes (signature and IHDR) as a file the server can serve
	public static string png(int width, int height)
	{
		byte[] b = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, (byte)(width >> 8), (byte)width, 0, 0, (byte)(height >> 8), (byte)height, 8, 6, 0, 0, 0 };
		string path = Path.Combine(Path.GetTempPath(), "backgammon-" + width + "x" + height + ".png");
		File.WriteAllBytes(path, b);
		return path;
	}

	public void Dispose()
	{
		server.Stop();
		if (crash != null)
		{
			crash.Stop();
		}
	}
}

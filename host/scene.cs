// The host example's scene: Unity's part that the scene file and the inspector play. It makes the game's objects as
// blank placeholders, named as the scripts find them ("<field> (i)" for the members of an array), and sets the
// inspector fields the scripts read. Everything is made under an inactive root, which is switched on at the end,
// so that Awake and OnEnable see their fields set, as in a loaded scene.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static builder whose helpers all share root: ui parents to it by default, so build must assign
/// root before its first ui call, and every object made without an explicit parent ends up directly
/// under it.
/// </summary>
public static class scene
{
	/// <summary>
	/// The inactive parent of the whole scene until the end of build; objects made before that are
	/// not active in the hierarchy even when their own flag is set.
	/// </summary>
	static Transform root;
	/// <summary>
	/// Every placeholder gets all nine of these, so a GetComponent for any of these types on a
	/// placeholder finds one, and make&lt;T&gt; reuses it instead of adding a second.
	/// </summary>
	static readonly Type[] values = { typeof(Text), typeof(Image), typeof(InputField), typeof(Button), typeof(SpriteRenderer), typeof(Animation), typeof(Animator), typeof(AudioSource), typeof(Canvas) };

	// a placeholder object carrying the value components a UI element or sprite may have
	public static GameObject ui(string name, Transform parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		// worldPositionStays false keeps the new object's local position, so later localPosition
		// assignments (as in board) are relative to the parent.
		g.transform.SetParent(parent ?? root, false);
		// This sets only the object's own flag; under the inactive root it takes effect when root
		// is switched on at the end of build.
		g.SetActive(active);
		foreach (Type t in values)
		{
			g.AddComponent(t);
		}
		// The InputField's placeholder is the object's own Text, which is why Program.show prints
		// "input" only when the field's text differs from the Text's.
		g.GetComponent<InputField>().placeholder = g.GetComponent<Text>();
		return g;
	}

	// a text the scripts shape with persian_text.checkme
	static void shaped(GameObject g)
	{
		// Set before root is switched on, so persian_text sees checkstart = 1 when it first runs.
		g.AddComponent<persian_text>().checkstart = 1;
	}

	// a placeholder with T: the value component it already has, or a script added to it
	static T make<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		GameObject g = ui(name, parent, active);
		T t = g.GetComponent<T>();
		// For one of the value types the existing component comes back (make<Text> returns ui's
		// Text); for a script type such as row a new one is added.
		return t != null ? t : g.AddComponent<T>();
	}

	/// <summary>
	/// Members are named "&lt;name&gt; (i)" from 0, e.g. many("gpt", 96) gives "gpt (0)" to "gpt
	/// (95)", the names scripts and Program's object lookup use.
	/// </summary>
	static GameObject[] many(string name, int n, Transform parent = null, bool active = true)
	{
		GameObject[] list = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			list[i] = ui(name + " (" + i + ")", parent, active);
		}
		return list;
	}

	static T[] all<T>(GameObject[] list)
	{
		return Array.ConvertAll(list, g => g.GetComponent<T>());
	}

	static T[] all<T>(string name, int n, Transform parent = null, bool active = true)
	{
		return all<T>(many(name, n, parent, active));
	}

	/// <summary>
	/// Names run from first: sprites("dice", 6, 1) gives "dice 1" to "dice 6", so diceA[n - 1] is
	/// the sprite named for die n, as controler indexes it.
	/// </summary>
	static Sprite[] sprites(string name, int n, int first = 0)
	{
		Sprite[] list = new Sprite[n];
		for (int i = 0; i < n; i++)
		{
			list[i] = new Sprite();
			list[i].name = name + " " + (first + i);
		}
		return list;
	}

	/// <summary>
	/// Four wearable parts, each with four sprites ("hat 0" to "hat 3") and a child Image named
	/// "&lt;name&gt; hat" and so on.
	/// </summary>
	static avatarobj avatar(string name, Transform parent = null)
	{
		avatarobj a = make<avatarobj>(name, parent);
		a.hatsp = sprites("hat", 4);
		a.hairsp = sprites("hair", 4);
		a.glasssp = sprites("glass", 4);
		a.mustachesp = sprites("mustache", 4);
		a.hat = make<Image>(name + " hat", a.transform);
		a.hair = make<Image>(name + " hair", a.transform);
		a.glass = make<Image>(name + " glass", a.transform);
		a.mustache = make<Image>(name + " mustache", a.transform);
		return a;
	}

	/// <summary>
	/// A list row template: six shaped texts, nine checker objects that start inactive, and a fixed
	/// 1200 by 90 size.
	/// </summary>
	static rowgame listrow(string name, controler c, Transform parent)
	{
		rowgame r = make<rowgame>(name, parent);
		r.tx = all<Text>(name + " tx", 6, r.transform);
		foreach (Text t in r.tx)
		{
			shaped(t.gameObject);
		}
		r.checker = many(name + " checker", 9, r.transform, false);
		r.control = c;
		r.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, 90);
		return r;
	}

	/// <summary>
	/// A board point: 15 slices stacked downward 0.75 apart (slice 14 sits 10.5 below the row), one
	/// nowpawn slot per slice, and an empty color for an empty point; shown false hides the slice
	/// sprites.
	/// </summary>
	static row board(string name, int number, Vector3 position, controler c, Transform table, bool shown = true)
	{
		row r = make<row>(name, table);
		r.number = number;
		r.bbrain = c;
		r.color = string.Empty;
		r.nowpawn = new GameObject[15];
		r.slice = many(name + " slice", 15, r.transform);
		for (int k = 0; k < 15; k++)
		{
			r.slice[k].transform.localPosition = new Vector3(0, -0.75f * k, 0);
			r.slice[k].GetComponent<SpriteRenderer>().enabled = shown;
		}
		r.transform.position = position;
		return r;
	}

	/// <summary>
	/// Builds the scene for a game server at the given address (http://127.0.0.1:port) and returns its hub.
	/// </summary>
	public static controler build(string server)
	{
		root = new GameObject("scene").transform;
		// Deactivated before anything is added, so the scripts' Awake and OnEnable wait until
		// their fields are filled.
		root.gameObject.SetActive(false);
		// The hub object carries controler, geteventdata, setobj, the webform that gets the server
		// address, and the websocket; webb is a second webform on its own object.
		GameObject hub = ui("controler");
		controler c = hub.AddComponent<controler>();
		hub.AddComponent<geteventdata>();
		c.setobj = hub.AddComponent<setobj>();
		c.weber = hub.AddComponent<webform>();
		c.weber.server = server;
		c.webs = hub.AddComponent<websocket>();
		c.webb = make<webform>("webb");

		Transform panels = ui("panels").transform;
		// Ninety-six panels, all inactive, which controler addresses by index (for example gpt[55]
		// for the opponent-away panel, gpt[12] and gpt[13] for the turn clocks).
		c.gpt = many("gpt", 96, panels, false);
		foreach (int i in new[] { 58, 59, 68, 70, 75, 76 })
		{
			shaped(c.gpt[i]);
		}
		// gpt[42] moves under "invite list", and gpt[14] moves under gpt[4] and is switched on,
		// carrying the two win/loss boxes.
		c.gpt[42].transform.SetParent(ui("invite list", panels, false).transform, false);
		c.gpt[14].transform.SetParent(c.gpt[4].transform, false);
		c.gpt[14].SetActive(true);
		c.gpt[14].AddComponent<winlossbox>().box = many("winlossbox", 2, c.gpt[14].transform, false);
		invitebox invite = c.gpt[43].AddComponent<invitebox>();
		invite.username = make<Text>("invite username", invite.transform);
		invite.hand = make<Text>("invite hand", invite.transform);
		invite.cheap = make<Text>("invite cheap", invite.transform);
		invite.avatar = avatar("invite avatar", invite.transform);
		invite.can = invite.GetComponent<Canvas>();
		invite.control = c;
		chat manager = c.gpt[58].AddComponent<chat>();
		manager.tx = manager.GetComponent<Text>();
		chat user = c.gpt[59].AddComponent<chat>();
		user.tx = user.GetComponent<Text>();
		user.avatar = avatar("chat avatar", user.transform);
		c.canvases = many("canvas", 8, panels);
		// canvases[4] is the tournament canvas that checktm switches on and finishtm switches off.
		c.canvases[4].SetActive(false);
		c.inputf = all<InputField>("inputf", 6, panels);
		c.bank = all<InputField>("bank", 12, panels);
		c.cards = all<InputField>("cards", 4, panels);
		c.ticketbox = many("ticketbox", 2, panels);
		c.honors = all<Text>("honors", 17, panels);
		c.myusername = all<Text>("myusername", 2, panels);
		c.labelotherusername = all<Text>("labelotherusername", 2, panels);
		// One-element arrays: controler loops over them and reads each member's Text, so one
		// member suffices.
		c.mymoney = many("mymoney", 1, panels);
		c.mylevel = many("mylevel", 1, panels);
		c.mywin = many("mywin", 1, panels);
		c.myplay = many("myplay", 1, panels);
		c.myemail = many("myemail", 1, panels);
		c.myphone = many("myphone", 1, panels);
		c.otherlevel = many("otherlevel", 1, panels);
		c.myavatar = new[] { avatar("myavatar", panels) };
		c.otheravatar = new[] { avatar("otheravatar", panels) };
		c.medals = new medal[10];
		for (int i = 0; i < 10; i++)
		{
			c.medals[i] = make<medal>("medal (" + i + ")", panels);
			c.medals[i].username = make<Text>("medal username (" + i + ")", c.medals[i].transform);
			c.medals[i].point = make<Text>("medal point (" + i + ")", c.medals[i].transform);
		}
		// Emoji i gets id i and the sprite "emoji i", for i from 0 to 7.
		Sprite[] emojis = sprites("emoji", 8);
		c.listemoji = new emoji[8];
		for (int i = 0; i < 8; i++)
		{
			c.listemoji[i] = make<emoji>("emoji (" + i + ")", panels);
			c.listemoji[i].id = i;
			c.listemoji[i].GetComponent<Image>().sprite = emojis[i];
		}
		c.wifi = many("wifi", 3, panels, false);
		c.audiob = all<AudioSource>("audiob", 11, panels);
		c.boardsaudio = all<AudioSource>("boardsaudio", 2, panels);
		// Two looks per color; newrandObserver indexes pawnspw, pawnspb and boardsaudio by the
		// same act, so act must be 0 or 1.
		c.pawnspw = sprites("white pawn", 2);
		c.pawnspb = sprites("black pawn", 2);
		c.mycolor = new[] { Color.green };
		c.rollbutton = ui("rollbutton", panels, false);
		c.waitingrowgame = ui("waitingrowgame", panels);
		c.waitingtransection = ui("waitingtransection", panels);
		c.timer1 = make<Image>("timer1", panels);
		c.timer2 = make<Image>("timer2", panels);

		// Templates live under this inactive object, so they stay hidden while copies made from
		// them can be switched on.
		Transform samples = ui("samples", null, false).transform;
		string[] lists = { "observe", "gamehistory", "cart", "transection", "chat", "transfer", "rake", "listticket", "cashout", "judgment", "waiting" };
		// Each list gets a "<list> list" object under panels holding "mother_<list>"; the waitroom
		// lookup of "mother_waiting" further down depends on this loop running first.
		foreach (string list in lists)
		{
			ui("mother_" + list, ui(list + " list", panels).transform);
		}
		c.samplerowobserve = listrow("samplerowobserve", c, samples).gameObject;
		rowgame history = listrow("samplerowgame", c, samples);
		c.samplerowgame = history.gameObject;
		c.sampletransection = listrow("sampletransection", c, samples).gameObject;
		c.sampletransfer = listrow("sampletransfer", c, samples).gameObject;
		c.samplerake = listrow("samplerake", c, samples).gameObject;
		c.samplelistticket = listrow("samplelistticket", c, samples).gameObject;
		c.samplecashout = listrow("samplecashout", c, samples).gameObject;
		c.samplejudgment = listrow("samplejudgment", c, samples).gameObject;
		c.samplecart = ui("samplecart", samples);
		roombox invitebox = make<roombox>("sampleinvite", samples);
		invitebox.tx = all<Text>("sampleinvite tx", 2, invitebox.transform);
		c.sampleinvite = invitebox.gameObject;
		// The film is made inactive at root rather than under the history row.
		history.movie = make<film>("film", null, false);

		c.Cap = new[] { make<capcha>("capcha") };
		c.Cap[0].img = c.Cap[0].GetComponent<Image>();
		c.Cap[0].control = c;
		c.Cap[0].server = server + "/capcha/capcha.php";
		c.Cap[0].url = server + "/capcha/capcha/";

		c.lang = make<lang>("lang");
		c.lang.myNewFont = new Font();
		c.lang.list_image = all<Image>("lang image", 2, c.lang.transform);
		c.lang.list_imageEN = sprites("english flag", 2);
		c.lang.list_imageFA = sprites("persian flag", 2);
		c.lang.list_text = all<Text>("lang text", 2, c.lang.transform);
		c.lang.list_textEN = new[] { "play", "wallet" };
		c.lang.list_text[0].text = "play";
		c.lang.list_text[1].text = "wallet";
		c.lang.list_textFA = new[] { "بازی", "کیف پول" };
		c.lang.list_input = all<InputField>("lang input", 1, c.lang.transform);
		// Replaces the placeholder ui gave the field (its own Text) with a separate Text that
		// starts in English.
		c.lang.list_input[0].placeholder = make<Text>("lang input placeholder", c.lang.transform);
		c.lang.list_input[0].placeholder.GetComponent<Text>().text = "username";
		c.lang.list_inputEN = new[] { "username" };
		c.lang.list_inputFA = new[] { "نام کاربری" };
		// controler.alarms(n) reads these by index in the chosen language, so n must lie in 0 to
		// 119; entry 7 reads "alarm 7" in English.
		c.lang.list_errorEN = new string[120];
		c.lang.list_errorFA = new string[120];
		for (int i = 0; i < 120; i++)
		{
			c.lang.list_errorEN[i] = "alarm " + i;
			c.lang.list_errorFA[i] = "هشدار " + i;
		}
		c.lang.checkbox = many("lang checkbox", 2, c.lang.transform);
		c.alarm = make<alarm>("alarm");
		c.alarm.tx = c.alarm.GetComponent<Text>();
		c.alarm.can = c.alarm.GetComponent<Canvas>();
		c.alarm.exitbox = ui("exitbox", null, false);

		c.addboard = make<adds>("adds", c.gpt[51].transform);
		c.addboard.ads = all<Image>("ads", 3, c.addboard.transform);
		c.addboard.url = new[] { "", "", "" };
		c.addboard.urlimg = new[] { "", "", "" };
		c.Poyan = make<poyan>("poyan");
		c.poyancontrol = true;
		// controler.changedicenorafkan enables led[0] on my turn and led[1] on the opponent's.
		c.Poyan.led = all<Image>("poyan led", 2, c.Poyan.transform);
		c.Poyan.gamenumber = c.Poyan.GetComponent<Text>();
		c.Poyan.diact = many("poyan button", 2, c.Poyan.transform);

		roulette wheel = make<roulette>("roulette");
		c.Roulette = wheel;
		wheel.control = c;
		wheel.canvas = ui("roulette canvas", null, false);
		wheel.camerA = ui("roulette camera");
		wheel.ball = ui("ball", null, false);
		wheel.ball.AddComponent<move>();
		// Thirty-seven wheel pockets, one per number 0 to 36.
		wheel.point = many("wheel", 37, wheel.transform);
		// The five chip values pair by index with cheaps and cheapImg.
		wheel.cheapsNumber = new[] { 100, 500, 1000, 5000, 10000 };
		wheel.cheaps = many("chip", 5, samples);
		foreach (GameObject chip in wheel.cheaps)
		{
			chip.AddComponent<BoxCollider>();
		}
		wheel.mothercheap = ui("chips");
		wheel.cheapImg = all<Image>("chip image", 5, wheel.transform);
		wheel.sumcheapText = make<Text>("sumcheap", wheel.transform);
		wheel.moneyText = make<Text>("roulette money", wheel.transform);
		wheel.usernameText = make<Text>("roulette username", wheel.transform);
		wheel.winningText = make<Text>("winning", wheel.transform);
		wheel.letsgoBtn = ui("letsgo", wheel.transform);
		wheel.undoBtn = ui("undo", wheel.transform);
		wheel.mainmusic = wheel.GetComponent<AudioSource>();
		wheel.cheapSound = make<AudioSource>("chip sound", wheel.transform);
		wheel.winAudio = all<AudioSource>("win sound", 2, wheel.transform);
		wheel.lossAudio = all<AudioSource>("loss sound", 1, wheel.transform);
		wheel.mute = many("mute", 2, wheel.transform);
		wheel.mute[1].SetActive(false);
		wheel.otherCamera = ui("other camera");
		wheel.his = ui("roulette history");
		wheel.motherHistory = ui("mother_roulette");
		rowrolette result = make<rowrolette>("roulette row", samples);
		result.img = result.GetComponent<Image>();
		// Sprites "number 0" to "number 36", one per pocket.
		result.number = sprites("number", 37);
		result.txt = all<Text>("roulette row tx", 2, result.transform);
		result.lossColor = Color.red;
		wheel.row = result.gameObject;
		for (int i = 0; i < 40; i++)
		{
			selected field = make<selected>("field (" + i + ")", wheel.transform);
			field.Roulette = wheel;
			field.index = i;
			// Fields 0 to 36 each light only their own number; fields 37, 38 and 39 each light a
			// dozen: (i - 37) * 12 + k + 1, so field 38 lights 13 to 24 and field 39 lights 25 to
			// 36.
			field.shine = i < 37 ? new[] { i } : new int[12];
			// The i >= 37 test in the condition makes this loop run only for the three dozen
			// fields.
			for (int k = 0; i >= 37 && k < 12; k++)
			{
				field.shine[k] = (i - 37) * 12 + k + 1;
			}
			if (i < 37)
			{
				// A hidden object named by the bare number ("0" to "36") for each single-number
				// field.
				ui(i.ToString(), wheel.transform).GetComponent<SpriteRenderer>().enabled = false;
			}
		}

		c.tm = make<tournoment>("tournoment");
		c.tm.txtwaiting = c.tm.GetComponent<Text>();
		c.tm.waiting = ui("tm waiting", null, false);
		shaped(ui("tmalarms"));
		c.boxtm = many("boxtm", 7, panels);
		foreach (GameObject g in c.boxtm)
		{
			boxtm b = g.AddComponent<boxtm>();
			b.username = all<Text>(g.name + " username", 2, g.transform);
			b.avatar = all<Image>(g.name + " avatar", 2, g.transform);
			b.result = b.GetComponent<Text>();
			b.taj = many(g.name + " taj", 2, g.transform, false);
			b.control = c;
		}
		// The player's own tablo and the observer's are laid out alike: five leds, a money and a
		// commission text, three "hand" sprites.
		c.tablob = make<tablo>("tablo");
		tablo watched = make<tablo>("observer tablo");
		foreach (tablo t in new[] { c.tablob, watched })
		{
			t.leds = many(t.name + " led", 5, t.transform);
			t.moneytext = make<Text>(t.name + " money", t.transform);
			t.comm = make<Text>(t.name + " comm", t.transform);
			t.le = sprites("hand", 3);
			t.control = c;
		}
		observer o = make<observer>("observer");
		c.observerControl = o;
		o.username = all<Text>("observer username", 2, o.transform);
		o.level = all<Text>("observer level", 2, o.transform);
		o.timerImg = all<Image>("observer timer", 2, o.transform);
		o.timerTxt = all<Text>("observer timer text", 2, o.transform);
		o.myCanvas = ui("observer canvas", null, false);
		o.Tablo = watched;
		o.mohre = all<Image>("observer pawn", 2, o.transform);
		o.UserName = new string[2];
		o.see = many("see", 2, o.transform);

		c.wr = make<waitroom>("waitroom");
		// Found by name, so it must come after the list loop that made "mother_waiting".
		c.wr.mother = Engine.FindAny("mother_waiting");
		rowgame waiting = listrow("samplewaiting", c, samples);
		// The waiting row's second checker slot holds the waitroom's object in place of its own
		// placeholder.
		waiting.checker[1] = c.wr.gameObject;
		c.wr.sample = waiting.gameObject;

		Transform table = ui("board").transform;
		c.rows = new row[26];
		for (int i = 0; i < 26; i++)
		{
			// Points get numbers 1 to 24; rows[24] gets 25 and rows[25] gets 0, so
			// controler.target's src.number plus or minus die enters from the bar: black from 25
			// with a 3 lands on 22 (rows[21]), white from 0 with a 3 on 3 (rows[2]).
			int number = i < 24 ? i + 1 : i == 24 ? 25 : 0;
			// Points 0 to 11 sit on the upper line (y 5) and 12 to 23 on the lower (y -5), one
			// unit apart in x.
			c.rows[i] = board("row (" + i + ")", number, new Vector3(i, i < 12 ? 5 : -5, 0), c, table);
		}
		// rows[24] (number 25) is black's bar and rows[25] (number 0) white's, matching
		// controler.bar.
		c.deadrowblack = c.rows[24].gameObject;
		c.deadrowwhite = c.rows[25].gameObject;
		// The bear-off trays get numbers outside 1 to 24 (-3 and -4), so controler.index reports a
		// move off the board as -1.
		c.firstposition = new[] { board("firstposition (0)", -3, new Vector3(30, 5, 0), c, table).gameObject, board("firstposition (1)", -4, new Vector3(30, -5, 0), c, table).gameObject };
		// The out rows keep their slices but hide the sprites.
		c.outrow = new[] { board("out", -1, new Vector3(28, 5, 0), c, table, false).gameObject, board("out (1)", -2, new Vector3(28, -5, 0), c, table, false).gameObject };
		foreach (string color in new[] { "white", "black" })
		{
			for (int i = 0; i < 15; i++)
			{
				// Named "w-pawn (i)" and "b-pawn (i)", the names controler.newrandObserver finds
				// them by.
				pawn p = make<pawn>(color.Substring(0, 1) + "-pawn (" + i + ")", table);
				p.color = color;
				p.deadbox = color == "white" ? c.deadrowwhite : c.deadrowblack;
			}
		}
		// One led per point, indexed like rows[0..23] by controler.lights.
		c.leds = many("led", 24, table, false);
		// Four moves of a turn as from/to pairs and all slots null, so clickrow fills the first
		// pair whose from is null.
		c.row_history = new GameObject[8];
		c.dead_history = new GameObject[4];
		c.changerdice = new[] { ui("changerdice", table, false) };
		for (int i = 0; i < 3; i++)
		{
			// Three die choices, indexed 0 to 2, under the changer that starts inactive.
			clickdice d = make<clickdice>("clickdice (" + i + ")", c.changerdice[0].transform);
			d.i = i;
			d.bbrain = c;
		}
		c.dice = many("dice", 2, table);
		c.dicem = many("dicem", 2, table);
		c.mydice = many("mydice", 2, table);
		c.mydicem = many("mydicem", 2, table);
		foreach (GameObject[] set in new[] { c.dice, c.dicem, c.mydice, c.mydicem })
		{
			foreach (GameObject d in set)
			{
				d.GetComponent<SpriteRenderer>().enabled = false;
				// Only the animated sets (the opponent's dice and mine) carry roll; dicem and
				// mydicem show the still faces.
				if (set == c.dice || set == c.mydice)
				{
					roll r = d.AddComponent<roll>();
					r.bbrain = c;
					r.au = r.GetComponent<AudioSource>();
				}
			}
		}
		c.dicehilight = many("dicehilight", 4, table, false);
		c.diceA = sprites("dice", 6, 1);
		make<changedice>("changedice").control = c;
		c.hkm = make<hokmdice>("hokmdice");
		c.hkm.control = c;
		c.goal = make<numbertogoal>("numbertogoal");
		c.goal.text = make<Text>("my pips", c.goal.transform);
		c.goal.othertext = make<Text>("other pips", c.goal.transform);
		c.goal.control = c;
		c.roomBox = new roombox[6];
		for (int i = 0; i < 6; i++)
		{
			c.roomBox[i] = make<roombox>("roombox (" + i + ")", panels);
			c.roomBox[i].tx = all<Text>("roombox (" + i + ") tx", 2, c.roomBox[i].transform);
		}
		// The first room box is the default until price picks another.
		c.lastroombox = c.roomBox[0];

		// The crash game is built inactive at root.
		websocketenfegar crash = make<websocketenfegar>("enfegar", null, false);
		c.enfegar = crash;
		crash.betbtn = ui("betbtn", crash.transform);
		crash.board = many("enfegar board", 3, crash.transform);
		crash.siah = ui("siah", crash.transform, false);
		crash.disconnect = ui("disconnect", crash.transform, false);
		StreamingGraph graph = make<StreamingGraph>("mothergraph", crash.transform);
		graph.source = crash;
		// The dot template sits under the inactive samples, so it stays hidden while
		// StreamingGraph switches each copy on.
		graph.dot = ui("dot", samples);
		crash.mothergraph = graph.gameObject;
		crash.color = new[] { Color.white };
		crash.chip = make<Text>("chip", crash.transform);
		crash.number = all<Text>("multiplier", 1, crash.transform);
		crash.txt = all<Text>("enfegar txt", 2, crash.transform);
		crash.totalplayer = make<Text>("totalplayer", crash.transform);
		crash.winplayer = make<Text>("winplayer", crash.transform);
		crash.usernamelabel = make<Text>("enfegar username", crash.transform);
		crash.players = all<Text>("enfegar player", 10, crash.transform);
		crash.history = all<Text>("enfegar history", 10, crash.transform);
		crash.chatlines = all<Text>("enfegar chat", 10, crash.transform);
		Transform options = ui("chat options", ui("chat box", crash.transform).transform).transform;
		string[] says = { "hello", "good luck", "سلام" };
		for (int i = 0; i < says.Length; i++)
		{
			chatoption say = make<chatoption>("chatoption (" + i + ")", options);
			say.txt = say.GetComponent<Text>();
			say.txt.text = says[i];
			say.enfegar = crash;
			// An empty array, so chat options have no message texts of their own to fill.
			say.chatmessage = new Text[0];
		}

		chater talk = make<chater>("chater");
		talk.chat_text = ui("chat_text", talk.transform, false);
		talk.control = c;
		talk.number = 5;
		foreach (string index in new[] { "passwordchange", "phonechange", "emailchange" })
		{
			profileeditor editor = make<profileeditor>(index + " editor");
			editor.inp = editor.GetComponent<InputField>();
			editor.index = index;
		}
		newcart cart = make<newcart>("newcart");
		cart.inp = all<InputField>("newcart input", 4, cart.transform);
		foreach (string type in new[] { "hat", "hair", "glass", "mustache" })
		{
			itemavatar item = make<itemavatar>("itemavatar " + type);
			item.type = type;
			item.img = make<Image>("itemavatar " + type + " preview", item.transform);
			// The item's own Image shows the part's sprite numbered 1, e.g. "hat 1".
			item.GetComponent<Image>().sprite = sprites(type, 2)[1];
		}
		GameObject[] steps = many("guid", 7, null, false);
		// Only the first of the seven guide steps starts active, and each step holds the same
		// array of all seven.
		steps[0].SetActive(true);
		foreach (GameObject step in steps)
		{
			step.AddComponent<guid>().gp = steps;
		}
		helper help = make<helper>("helper");
		help.box = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			Transform panel = ui("helppanel (" + i + ")", ui("helprow (" + i + ")", help.transform).transform).transform;
			help.box[i] = ui("helpbox (" + i + ")", panel);
			// In each panel the first button starts inactive and "btn1 (1)" active.
			ui("btn1", panel, false);
			ui("btn1 (1)", panel);
		}
		dropbox drop = make<dropbox>("dropbox");
		drop.maintext = make<Text>("dropbox text", drop.transform);
		drop.under = ui("dropbox list", drop.transform, false);
		make<Text>("dropbox option", drop.under.transform).text = "option";
		animationcontrol top = make<animationcontrol>("topplayers");
		top.obj = top.gameObject;
		// Made directly rather than through ui, so the camera carries none of the nine value
		// components.
		GameObject eye = new GameObject("camera");
		eye.transform.SetParent(root, false);
		eye.AddComponent<Camera>();
		eye.AddComponent<camera_control>();
		make<mbtn>("mbtn").control = c;
		coder chart = make<coder>("coder");
		chart.anm = chart.GetComponent<Animation>();

		// Switching root on last lets every script's Awake and OnEnable see the fields set above,
		// as in a loaded scene.
		root.gameObject.SetActive(true);
		return c;
	}
}

// One test a job, each started as the running game starts it: a server message, a click, a button.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds a play (disposed by using) and drives the game through server messages, queued
/// HTTP answers, SendMessage calls and run time, then checks the result. PlayerPrefs is a static
/// store, so values set in one test stay visible to later tests in the same process.
/// </summary>
public class jobs
{
	/// <summary>
	/// The information answer has 'poyanact' turned to '0'. Startup must post version=1.0, take the
	/// websocket, web, crash-game and film addresses from the local test server, copy maxbet 10000,
	/// and leave diact[1], gpt[92] and gpt[91] not interactable.
	/// </summary>
	[Fact]
	public void startup_asks_for_information_and_takes_what_it_names()
	{
		using var g = new play(play.information.Replace("'poyanact':'1'", "'poyanact':'0'"));
		Assert.Contains("version=1.0", g.posts("information").Single());
		Assert.StartsWith("ws://127.0.0.1:", g.c.webs.websaddress);
		Assert.Equal(g.address, g.c.webb.server);
		Assert.StartsWith("ws://127.0.0.1:", g.c.enfegar.websaddress);
		Assert.Equal(g.address + "/film/", g.c.filmurl);
		Assert.Equal(10000, g.c.enfegar.maxbet);
		Assert.False(g.c.gpt[92].GetComponent<Button>().interactable);
		Assert.False(g.c.gpt[91].GetComponent<Button>().interactable);
		Assert.False(g.c.Poyan.diact[1].GetComponent<Button>().interactable);
	}

	/// <summary>
	/// After g.login the profile texts, invite link and avatar string come from the sign-in answer.
	/// readyroom is posted with username ali and password secret, the same pair that later tests
	/// expect in other posts.
	/// </summary>
	[Fact]
	public void sign_in_fills_the_profile_and_opens_the_websocket()
	{
		using var g = new play();
		g.login();
		Assert.Equal("ali", g.text("myusername (0)"));
		Assert.Equal("5000", g.text("mymoney (0)"));
		Assert.Equal("LEVEL 2", g.text("mylevel (0)"));
		Assert.Equal("http://invite/ali", g.c.gpt[24].GetComponent<InputField>().text);
		Assert.Equal("1|0|2|3", g.c.username.avatar);
		Assert.True(g.posted("listboards"));
		Assert.True(g.posted("readyroom"));
		Assert.Contains("username=ali&password=secret", g.posts("readyroom").Single());
	}

	/// <summary>
	/// The answers go one after another to the same game. register 1 copies inputf[2] into
	/// inputf[0] and switches canvases; checkerverify 1 locks inputf[5]; verifylogin keeps its
	/// code. checkerverifylogin rebuilds the invite link from inputf[0].
	/// </summary>
	[Fact]
	public void register_answers_open_the_panels_and_alarms_they_name()
	{
		using var g = new play();
		g.c.inputf[2].text = "newuser";
		g.msg("{'key':'register','result':'1'}");
		Assert.True(g.c.canvases[0].activeSelf);
		Assert.False(g.c.canvases[3].activeSelf);
		Assert.Equal("newuser", g.c.inputf[0].text);
		Assert.Equal(play.fa(107), g.alarm());
		g.msg("{'key':'checkerverify','result':'1'}");
		Assert.True(g.c.inputf[5].readOnly);
		Assert.True(g.c.verify);
		Assert.Equal(play.fa(29), g.alarm());
		g.msg("{'key':'verifylogin','result':'1','code':'77'}");
		Assert.True(g.c.gpt[48].activeSelf);
		Assert.Equal("77", g.c.codex);
		g.msg("{'key':'forget','result':'2'}");
		Assert.Equal(play.fa(82), g.alarm());
		g.c.inputf[0].text = "ali";
		g.msg("{'key':'checkerverifylogin','result':'1','money':'10','win':'0','play':'0','level':'0','email':'','phone':'','avatar':'0|0|0|0'}");
		Assert.Equal("http://invite/ali", g.c.gpt[24].GetComponent<InputField>().text);
	}

	[Fact]
	public void captcha_text_and_image_come_from_the_captcha_address()
	{
		using var g = new play();
		g.queue("capcha/capcha.php 7F3K");
		g.queue("capcha/capcha/7F3K @file:" + play.png(120, 40));
		g.queue("capcha/capcha/Q2 @file:" + play.png(90, 30));
		g.msg("{'key':'login','result':'0'}");
		Assert.Equal(play.fa(44), g.alarm());
		// The image arrives in the background, so the test polls with until instead of asserting
		// at once.
		Assert.True(g.until(() => g.c.Cap[0].img.sprite != null));
		Assert.Equal("7F3K", g.c.capcha);
		Assert.Equal(120, g.c.Cap[0].img.sprite.texture.width);
		g.msg("{'key':'capchaimg','id':'Q2'}");
		Assert.True(g.until(() => g.c.Cap[0].img.sprite.texture.width == 90));
		Assert.Equal("Q2", g.c.capcha);
	}

	/// <summary>
	/// The post carries the old password (secret) next to the new one. username.password changes
	/// only after a passwordchange answer with result 1.
	/// </summary>
	[Fact]
	public void profile_password_change_is_sent_with_the_credentials_and_taken_when_accepted()
	{
		using var g = new play();
		g.login();
		GameObject editor = g.find("passwordchange editor");
		editor.GetComponent<InputField>().text = "abcdef";
		editor.SendMessage("change");
		Assert.True(g.posted("passwordchange"));
		Assert.Contains("username=ali&password=secret&changer=abcdef", g.posts("passwordchange").Single());
		g.msg("{'key':'passwordchange','result':'1'}");
		Assert.Equal("abcdef", g.c.username.password);
		Assert.Equal(play.fa(55), g.alarm());
	}

	/// <summary>
	/// setavatar takes a '|'-separated string. The test checks the sprites picked by its first,
	/// third and fourth fields, and that the same string is kept in both avatarstring and
	/// username.avatar.
	/// </summary>
	[Fact]
	public void avatar_parts_are_chosen_by_index_and_kept()
	{
		using var g = new play();
		g.find("itemavatar hat").SendMessage("set", "2");
		Assert.Equal("2", g.c.avatarme["hat"]);
		Assert.Equal("hat 1", g.find("itemavatar hat preview").GetComponent<Image>().sprite.name);
		g.c.setobj.setavatar("1|0|2|3");
		avatarobj a = g.c.myavatar[0];
		Assert.Equal("hat 1", a.hat.sprite.name);
		Assert.Equal("glass 2", a.glass.sprite.name);
		Assert.Equal("mustache 3", a.mustache.sprite.name);
		Assert.Equal("1|0|2|3", g.c.avatarstring);
		Assert.Equal("1|0|2|3", g.c.username.avatar);
	}

	/// <summary>
	/// Persian text is expected in shaped form, so it is compared with PersianMaker's output and
	/// must differ from the raw string. changefa stores lang 0 and changeEN stores 1. Sending
	/// changefa twice before changeEN must still bring back the English texts and placeholders.
	/// </summary>
	[Fact]
	public void language_switch_swaps_and_shapes_the_texts()
	{
		using var g = new play();
		g.find("lang").SendMessage("changefa");
		Assert.Equal(new PersianSupportForSilverlight.PersianMaker().ToPersian("بازی"), g.c.lang.list_text[0].text);
		Assert.NotEqual("بازی", g.c.lang.list_text[0].text);
		Assert.Equal(0, PlayerPrefs.GetInt("lang"));
		Assert.True(g.c.lang.checkbox[0].activeSelf);
		g.find("lang").SendMessage("changefa");
		g.find("lang").SendMessage("changeEN");
		Assert.Equal("play", g.c.lang.list_text[0].text);
		Assert.Equal("username", g.c.lang.list_input[0].placeholder.GetComponent<Text>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("lang"));
	}

	/// <summary>
	/// With lang 1 the numbered alarm reads 'alarm 12'. At 4.5 seconds the on clip is still set and
	/// at 5.5 the off clip is, which brackets the five-second hide. With lang 0, alarmss shows its
	/// string unchanged.
	/// </summary>
	[Fact]
	public void alarm_shows_the_message_in_the_chosen_language_and_hides_after_five_seconds()
	{
		using var g = new play();
		PlayerPrefs.SetInt("lang", 1);
		g.c.alarms(12);
		Animation anim = g.c.alarm.GetComponent<Animation>();
		Assert.Equal("alarm 12", g.alarm());
		Assert.Equal("alarmon", anim.clip);
		g.run(4.5f);
		Assert.Equal("alarmon", anim.clip);
		g.run(1f);
		Assert.Equal("alarmoff", anim.clip);
		PlayerPrefs.SetInt("lang", 0);
		g.c.alarmss("hello");
		Assert.Equal("hello", g.alarm());
	}

	/// <summary>
	/// Two rooms are listed: price 1000 with 3 hands and price 5000 with 5. Only roomBox[0], which
	/// has the same price and hand count as the waiting game, plays its animation. Joining posts
	/// money=1000, and once accepted the game sends newplayer2 with reza as master and ali as
	/// black.
	/// </summary>
	[Fact]
	public void lobby_prices_rooms_lists_the_waiting_ones_and_joins()
	{
		using var g = new play();
		g.login();
		g.msg("{'key':'listboards','0':\"{'num':'0','hand':'3','price':'1000','comm':'10'}\",'1':\"{'num':'1','hand':'5','price':'5000','comm':'8'}\"}");
		Assert.Equal("1000 T", g.c.roomBox[0].tx[0].text);
		Assert.Equal("5", g.c.roomBox[1].tx[1].text);
		// con is 1 for the second box, matching that room's num '1'.
		Assert.Equal(1, g.c.gpt[42].transform.GetChild(1).GetComponent<roombox>().con);
		g.msg("{'key':'readyroom','data':[{'room':'reza','username':'reza','money':'1000','hand':'3'}]}");
		Assert.True(g.c.roomBox[0].GetComponent<Animation>().isPlaying);
		Assert.False(g.c.roomBox[1].GetComponent<Animation>().isPlaying);
		Transform list = g.find("mother_waiting").transform;
		rowgame waiting = list.GetChild(0).GetComponent<rowgame>();
		Assert.Equal("reza", waiting.tx[2].text);
		waiting.gameObject.SendMessage("playgame");
		Assert.True(g.posted("checkmoneygamewaiting"));
		Assert.Contains("money=1000", g.posts("checkmoneygamewaiting").Single());
		g.msg("{'key':'checkmoneygamewaiting','result':'1'}");
		Assert.True(g.until(() => g.sent("newplayer2").Length > 0));
		Assert.Contains("'master':'reza','username':'ali','turn':'black'", g.sent("newplayer2").Single());
	}

	/// <summary>
	/// The opening position puts 2 checkers on point 0 and 5 on point 5, with goal 167. The queued
	/// getdice answer gives dice 3 and 5. One checker then moves 0 to 3 and 3 to 8, using both
	/// dice, so goal drops by 3 + 5 = 8 to 159.
	/// </summary>
	[Fact]
	public void a_turn_is_rolled_moved_sent_and_the_opponent_answered()
	{
		using var g = new play();
		g.game();
		Assert.Equal(2, g.count(0));
		Assert.Equal(5, g.count(5));
		Assert.True(g.c.rollbutton.activeSelf);
		Assert.Equal("167", g.c.goal.text.text);
		g.queue("getdice {'key':'getdice','result':'1','dice1':'3','dice2':'5'}");
		g.c.gameObject.SendMessage("getdice", "1");
		Assert.True(g.until(() => g.c.tempdicenumber[0] == 3));
		g.c.mydice[0].SendMessage("endroll");
		Assert.Equal("dice 5", g.c.mydicem[1].GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(g.c.leds[0].activeSelf);
		foreach (string r in new[] { "row (0)", "row (3)" })
		{
			g.find(r).SendMessage("OnMouseDown");
			g.find(r).SendMessage("OnMouseUp");
		}
		Assert.Equal(1, g.count(8));
		Assert.Equal("159", g.c.goal.text.text);
		Assert.True(g.until(() => g.sent("move").Length > 0));
		// The move message lists the from/to pairs (0,3) and (3,8), with -100 in the first unused
		// slot.
		Assert.Contains("'id':'1','col1':'0','col2':'3','col3':'3','col4':'8','col5':'-100'", g.sent("move").Single());
		// The opponent's move, broadcast by the test server, goes 23 to 20 and 12 to 7 with the
		// same dice. The game answers with an ok post naming both players, its other goal also
		// drops by 8 to 159, and the roll button comes back.
		g.server.Command("{'key':'move','username':'reza','id':'1','col1':'23','col2':'20','col3':'12','col4':'7','col5':'-100','col6':'-100','col7':'-100','col8':'-100','dice1':'3','dice2':'5'}");
		Assert.True(g.posted("ok"));
		Assert.Contains("id=1&username=ali&otherusername=reza", g.posts("ok").Single());
		Assert.True(g.until(() => g.count(7) == 4));
		Assert.Equal(1, g.count(20));
		Assert.Equal("159", g.c.goal.othertext.text);
		Assert.True(g.until(() => g.c.rollbutton.activeSelf));
	}

	/// <summary>
	/// A single room is listed so the game has a board. checkwin result '2' is queued, so
	/// sendeventwin sends a winhand with mars 1 and the board moves to hand 2, lighting its second
	/// led. A later win for ali must pay to 5900, show the win box and text, set play to 8 and
	/// leave the game.
	/// </summary>
	[Fact]
	public void a_won_hand_lights_the_board_and_the_won_game_pays()
	{
		using var g = new play();
		g.msg("{'key':'listboards','0':\"{'num':'0','hand':'3','price':'1000','comm':'10'}\"}");
		g.game();
		g.queue("checkwin {'key':'checkwin','result':'2'}");
		g.c.sendeventwin("white");
		Assert.True(g.until(() => g.sent("winhand").Length > 0));
		Assert.Contains("'mars':'1'", g.sent("winhand").Single());
		Assert.True(g.until(() => g.c.roomname.nowhand == 2));
		Assert.Equal("hand 2", g.c.tablob.leds[1].GetComponent<Image>().sprite.name);
		// After startb on the first row, point 0 must hold two checkers again.
		g.c.rows[0].startb(0, 0, string.Empty);
		Assert.True(g.until(() => g.count(0) == 2, 5));
		g.msg("{'key':'win','username':'ali','mars':'0','ramz':'r9'}");
		Assert.Equal(5900, g.c.username.money);
		Assert.Equal("5900", g.text("mymoney (0)"));
		Assert.True(g.c.gpt[14].GetComponent<winlossbox>().box[1].activeInHierarchy);
		Assert.Equal("You win!", g.c.gpt[3].GetComponent<Text>().text);
		Assert.Equal(8, g.c.username.play);
		Assert.False(g.c.ingame);
	}

	/// <summary>
	/// The emoji click shows emoji 3 locally and sends it with the opponent's name and num 3. The
	/// chat opener shows the input, and sendchat posts its text together with the username.
	/// </summary>
	[Fact]
	public void emoji_goes_to_both_players_and_a_chat_line_is_posted()
	{
		using var g = new play();
		g.game();
		g.find("emoji (3)").SendMessage("click");
		Assert.True(g.until(() => g.c.gpt[54].GetComponent<Image>().sprite != null));
		Assert.Equal("emoji 3", g.c.gpt[54].GetComponent<Image>().sprite.name);
		Assert.Contains("'otherusername':'reza','num':'3'", g.sent("emoji").Single());
		g.find("chater").SendMessage("clickdice");
		Assert.True(g.find("chat_text").activeSelf);
		g.find("chat_text").GetComponent<InputField>().text = "salam";
		g.find("chater").SendMessage("sendchat");
		Assert.True(g.posted("chattext"));
		Assert.Contains("chat=salam&username=ali", g.posts("chattext").Single());
	}

	/// <summary>
	/// The observed game's room string and money give the list texts 'reza - sara' and '1000/3'.
	/// Clicking the row adds ali to guest without sending a map request; the board is then built
	/// from the map message.
	/// </summary>
	[Fact]
	public void spectator_lists_games_builds_the_board_from_the_map_and_follows_moves()
	{
		using var g = new play();
		g.login();
		g.msg("{'key':'activegame','0':\"{'username':'reza','harif':'sara','money':'1000','timer':'20','room':'10003$reza$77$1'}\"}");
		rowgame listed = g.find("mother_observe").transform.GetChild(0).GetComponent<rowgame>();
		Assert.Equal("reza - sara", listed.tx[0].text);
		Assert.Equal("1000/3", listed.tx[1].text);
		listed.gameObject.SendMessage("observeclick");
		Assert.True(g.until(() => g.c.guest.Contains("ali")));
		Assert.Empty(g.sent("map"));
		// The map has 24 point entries: entry 0 is white*2, entries 1 to 22 are *0, and entry 23
		// is black*2. That is why the asserts below expect two checkers on points 0 and 23. The
		// extra entries after that follow the point entries.
		string map = "white*2$" + string.Concat(Enumerable.Repeat("*0$", 22)) + "black*2$black*0$white*0$black*13$white*13";
		g.msg("{'key':'map','username':'ali','username1':'reza','username2':'sara','level1':'100','level2':'700','color1':'white','activeboard':'1','map':'" + map + "'}");
		Assert.Equal(2, g.count(0));
		Assert.Equal(2, g.count(23));
		Assert.Equal("LEVEL 4", g.c.observerControl.level[1].text);
		Assert.True(g.c.observerControl.myCanvas.activeSelf);
		// sara's move from 23 to 20 makes reza the player to move. reza's win ends observing and
		// sends outobserv.
		g.msg("{'key':'move','username':'sara','id':'1','col1':'23','col2':'20','col3':'-100','col4':'-100','col5':'-100','col6':'-100','col7':'-100','col8':'-100'}");
		Assert.True(g.until(() => g.count(20) == 1));
		Assert.Equal("reza", g.c.observerinfo.nowturn);
		g.msg("{'key':'win','username':'reza','mars':'0','ramz':'r'}");
		Assert.False(g.c.observe);
		Assert.True(g.until(() => g.sent("outobserv").Length > 0));
	}

	/// <summary>
	/// Replay files are served from film/ plus the row's num. The first file's single move line
	/// places two white checkers on 0 and two black on 23. The second file uses CRLF line ends and
	/// must step forward to its second move, then back after speeddown.
	/// </summary>
	[Fact]
	public void history_rows_play_their_replay_file()
	{
		using var g = new play();
		g.login();
		g.board("white");
		g.queue("film/12 head\nmove\n0*white*2*23*black*2*0*x*0\nx\nx\n3|5\n");
		g.msg("{'key':'gamehistory','0':\"{'money':'1000','room':'10003$reza$77$1','username':'ali','harif':'reza','winner':'ali','num':'12'}\"}");
		rowgame row = g.find("mother_gamehistory").transform.GetChild(0).GetComponent<rowgame>();
		// The row shows Finish because the entry names a winner.
		Assert.Equal("Finish", row.tx[3].text);
		row.gameObject.SendMessage("play_video");
		Assert.True(g.until(() => g.count(0) == 2, 5));
		Assert.Equal(2, g.count(23));
		Assert.Equal("black", g.c.rows[23].nowcolor());
		// a second file, with CRLF line ends, played from its first move to its second, then backward
		g.queue("film/13 head\r\nmove\r\n1*white*0*2*white*2*0*x*0\r\nx\r\nx\r\n3|5\r\nmove\r\n1*white*2*2*white*0*0*x*0\r\nx\r\nx\r\n2|1\r\n");
		row.movie.getfile(g.c.filmurl + "13");
		Assert.True(g.until(() => g.count(2) == 2, 5));
		Assert.True(g.until(() => g.count(1) == 2 && g.count(2) == 0, 5));
		row.movie.speeddown();
		Assert.True(g.until(() => g.count(2) == 2 && g.count(1) == 0, 5));
	}

	/// <summary>
	/// checkmoneytm 1 switches to the tournament type and canvas. The seven joins plus ali make
	/// eight players, which is four pairs. With rand 0, the fourth bracket box pairs p6 with ali,
	/// so p6 becomes the opponent and newplayer2 names p6 as master.
	/// </summary>
	[Fact]
	public void tournament_lottery_fills_the_bracket_and_the_pair_starts_its_game()
	{
		using var g = new play();
		g.login();
		g.msg("{'key':'checkmoneytm','result':'1','money':'1000'}");
		Assert.Equal("tm", g.c.gettypegame());
		Assert.True(g.c.canvases[4].activeSelf);
		foreach (string p in new[] { "p1", "p2", "p3", "p4", "p5", "p6", "p7" })
		{
			PhotonNetwork.Join(p);
		}
		g.msg("{'key':'starttm','rand':'0'}");
		Assert.True(g.posted("starttmm"));
		boxtm last = g.c.boxtm[3].GetComponent<boxtm>();
		Assert.Equal("p6", last.username[0].text);
		Assert.Equal("ali", last.username[1].text);
		Assert.Equal("p6", g.c.otherusername.username);
		Assert.True(g.until(() => g.sent("newplayer2").Length > 0, 7));
		Assert.Contains("'master':'p6','username':'ali'", g.sent("newplayer2")[0]);
	}

	/// <summary>
	/// The invite names ali as user1, so ali is the free player shown reza's box. Answering yes
	/// sends newplayer2 with reza as master and copies cheap '1000' into roomname.money.
	/// </summary>
	[Fact]
	public void invitation_is_shown_to_a_free_player_and_joins_the_inviter()
	{
		using var g = new play();
		g.login();
		g.msg("{'key':'listboards','0':\"{'num':'0','hand':'3','price':'1000','comm':'10'}\"}");
		g.msg("{'key':'invite','user1':'ali','user2':'reza','cheap':'1000','hand':'3','roomibox':'0','avatar':'0|0|0|0','roomname':'reza'}");
		Assert.True(g.until(() => g.c.gpt[43].activeSelf));
		Assert.Equal("reza", g.c.gpt[43].GetComponent<invitebox>().username.text);
		g.c.gpt[43].SendMessage("yes");
		Assert.True(g.until(() => g.sent("newplayer2").Length > 0));
		Assert.Contains("'master':'reza','username':'ali'", g.sent("newplayer2").Single());
		Assert.Equal("1000", g.c.roomname.money);
	}

	/// <summary>
	/// Two 1000 bets are placed, on field 17 and on field 37, so sumcheap is 2000. The sent data
	/// lists the numbers each bet covers: 17 alone, and 1 to 12.
	/// </summary>
	[Fact]
	public void roulette_bets_are_sent_and_the_win_paid()
	{
		using var g = new play();
		g.login();
		g.msg("{'key':'checkmoneyroulette','result':'1','gamenumber':'9'}");
		Assert.True(g.c.incasino);
		Assert.True(g.c.Roulette.canvas.activeSelf);
		g.find("field (17)").SendMessage("OnMouseUp");
		g.find("field (37)").SendMessage("OnMouseUp");
		Assert.Equal("2000", g.text("sumcheap"));
		g.c.Roulette.gameObject.SendMessage("letsgo");
		Assert.True(g.posted("wheelroulette"));
		Assert.Contains("data=*1000|17*1000|1|2|3|4|5|6|7|8|9|10|11|12&gamenumber=9", System.Uri.UnescapeDataString(g.posts("wheelroulette").Single()));
		g.msg("{'key':'wheelroulette','result':'17'}");
		// 3000 is the 5000 from login less the 2000 staked.
		Assert.Equal("3000", g.text("roulette money"));
		Assert.Equal(g.find("wheel (17)"), g.c.Roulette.ball.GetComponent<move>().targetb);
		g.c.Roulette.gameObject.SendMessage("finishgame");
		// 39000 is the 3000 left plus 36 × 1000 paid on the straight bet on 17. The 1–12 bet
		// loses.
		Assert.Equal("39000", g.text("roulette money"));
		Assert.Equal(1, g.find("mother_roulette").transform.childCount);
		g.c.Roulette.gameObject.SendMessage("finish");
		Assert.True(g.posted("finishroulette"));
		Assert.Contains("money=39000&gamenumber=9", g.posts("finishroulette").Single());
		Assert.Equal("39000", g.text("mymoney (0)"));
	}

	/// <summary>
	/// The crash server only prints client texts and answers each beep to its sender, so the test
	/// plays the server with crash.Command. A setbet with result 0 leaves the chip at 900, while
	/// result 1 takes the 100 bet, leaving 800.
	/// </summary>
	[Fact]
	public void crash_game_logs_in_runs_a_round_and_keeps_history_and_chat()
	{
		using var g = new play();
		var crash = g.startcrash();
		g.login();
		g.c.enfegar.gameObject.SetActive(true);
		Assert.True(g.until(() => crash.clients == 1));
		crash.Command("{'key':'enfegarconnected'}");
		Assert.True(g.until(() => crash.Received().Any(l => l.Contains("'key':'loginenfegar','username':'ali'"))));
		crash.Command("{'key':'loginenfegar','result':'1','money':'900','username':'ali'}");
		Assert.True(g.until(() => g.c.enfegar.chip.text == "900"));
		Assert.True(g.c.enfegar.beep);
		crash.Command("{'key':'setbet','result':'0','username':'ali','bet':'100'}");
		g.run(1);
		Assert.Equal("900", g.c.enfegar.chip.text);
		crash.Command("{'key':'setbet','result':'1','username':'ali','bet':'100'}");
		Assert.True(g.until(() => g.c.enfegar.chip.text == "800"));
		crash.Command("{'key':'startgame','gamenumber':'5'}");
		Assert.True(g.until(() => g.c.enfegar.intime > 1));
		Assert.NotEqual("1.00x", g.c.enfegar.number[0].text);
		crash.Command("{'key':'stopplayer','result':'1','username':'ali','bet':'2'}");
		// stopplayer at 2 pays 100 × 2 = 200, and 800 + 200 = 1000.
		Assert.True(g.until(() => g.c.enfegar.chip.text == "1000"));
		crash.Command("{'key':'finishgame','gamenumber':'6','bet':'3.10'}");
		Assert.True(g.until(() => g.c.enfegar.status == "pregame"));
		// The history line combines finishgame's 3.10 with this round's bet of 100 and stop of 2.
		Assert.Equal("3.10x  bet 100  stop 2", g.c.enfegar.history[0].text);
		g.find("chatoption (0)").SendMessage("chat");
		Assert.True(g.until(() => crash.Received().Any(l => l.Contains("'key':'newchat','username':'ali','message':'hello'"))));
		crash.Command("{'key':'newchat','username':'ali','message':'hello'}");
		// The newest chat line is expected in the last of the ten slots, index 9.
		Assert.True(g.until(() => g.c.enfegar.chatlines[9].text == "ali: hello"));
		// the keep-alive: beeps answered for more than 15 seconds keep the disconnect panel hidden
		g.run(20);
		Assert.False(g.c.enfegar.disconnect.activeSelf);
		Assert.Empty(Engine.errors);
	}

	/// <summary>
	/// Clicking a ticket row posts listchat for its num and opens the chat panel with a shaped
	/// Persian title. Each listchat entry becomes a child under mother_chat, and lastid takes 9,
	/// the num of the last entry.
	/// </summary>
	[Fact]
	public void ticket_rows_open_their_chat()
	{
		using var g = new play();
		g.login();
		g.msg("{'key':'listticket','0':\"{'num':'5','topic':'t','priority':'p','title':'money','time':'now','text':'help','close':'0'}\"}");
		rowgame ticket = g.find("mother_listticket").transform.GetChild(0).GetComponent<rowgame>();
		Assert.Equal("5", ticket.tx[0].text);
		ticket.gameObject.SendMessage("click");
		Assert.True(g.posted("listchat"));
		Assert.Contains("ticket=5", g.posts("listchat").Single());
		Assert.True(g.c.gpt[72].activeSelf);
		Assert.Equal(new PersianSupportForSilverlight.PersianMaker().ToPersian("تیکت #5 باز "), g.c.gpt[60].GetComponent<Text>().text);
		g.msg("{'key':'listchat','0':\"{'manager':'1','num':'8','text':'hello'}\",'1':\"{'manager':'0','num':'9','text':'thanks'}\"}");
		Transform chats = g.find("mother_chat").transform;
		Assert.Equal(2, chats.childCount);
		Assert.Equal("thanks", chats.GetChild(1).GetComponent<Text>().text);
		Assert.Equal(9, PlayerPrefs.GetInt("lastid"));
	}

	/// <summary>
	/// Login leaves 5000. The transfer answer of 300 gives 5000 − 300 = 4700, and ali then tells
	/// reza with transferyou, with the typed name lowercased. An incoming transferyou of 50 gives
	/// 4700 + 50 = 4750. With lang 1, a cashout whose checks is 0 reads pending.
	/// </summary>
	[Fact]
	public void wallet_transfer_moves_the_money_and_tells_the_receiver()
	{
		using var g = new play();
		g.login();
		g.c.gpt[29].GetComponent<InputField>().text = "Reza";
		g.c.gpt[28].GetComponent<InputField>().text = "300";
		g.msg("{'key':'transfer','result':'3','money':'300'}");
		Assert.Equal(4700, g.c.username.money);
		Assert.True(g.posted("listtransfer"));
		Assert.True(g.until(() => g.sent("transferyou").Length > 0));
		Assert.Contains("'user1':'reza','user2':'ali','money':'300'", g.sent("transferyou").Single());
		g.msg("{'key':'listtransfer','0':\"{'money':'300','user2':'reza','time':'now'}\"}");
		Assert.Equal("300", g.find("mother_transfer").transform.GetChild(0).GetComponent<rowgame>().tx[2].text);
		g.msg("{'key':'transferyou','user1':'ali','user2':'sara','money':'50','x':'0'}");
		Assert.Equal(4750, g.c.username.money);
		PlayerPrefs.SetInt("lang", 1);
		g.msg("{'key':'listcashout','0':\"{'num':'4','money':'1000','cart':'c','time':'t','checks':'0','fill':'0'}\"}");
		Assert.Equal("pending", g.find("mother_cashout").transform.GetChild(0).GetComponent<rowgame>().tx[4].text);
	}

	/// <summary>
	/// A topplayer number of 1234 is expected to show as 123, while a topwins number of 77 shows
	/// unchanged.
	/// </summary>
	[Fact]
	public void leaderboards_fill_the_medal_rows()
	{
		using var g = new play();
		g.msg("{'key':'topplayer','0':\"{'username':'reza','number':'1234'}\"}");
		Assert.Equal("reza", g.c.medals[0].username.text);
		Assert.Equal("123", g.c.medals[0].point.text);
		g.msg("{'key':'topwins','0':\"{'username':'sara','number':'77'}\"}");
		Assert.Equal("77", g.c.medals[0].point.text);
	}

	/// <summary>
	/// The information answer is edited so img1 points at the test server's ads/1.png with a shop
	/// link. After 5.1 seconds the next banner is shown; back returns to the first, and openweb
	/// passes its link to Application.OpenURL.
	/// </summary>
	[Fact]
	public void banners_are_fetched_rotate_and_open_their_link()
	{
		string png = play.png(300, 100);
		using var g = new play(play.information.Replace("'img1':''", "'img1':'{http}/ads/1.png'").Replace("'img1link':''", "'img1link':'http://shop/'"));
		g.queue("ads/1.png @file:" + png);
		g.c.gpt[51].SetActive(true);
		Assert.True(g.until(() => g.c.addboard.ads[0].sprite != null));
		Assert.Equal(300, g.c.addboard.ads[0].sprite.texture.width);
		g.run(5.1f);
		Assert.True(g.c.addboard.ads[1].enabled);
		Assert.False(g.c.addboard.ads[0].enabled);
		g.c.addboard.back();
		Assert.True(g.c.addboard.ads[0].enabled);
		g.c.addboard.openweb(0);
		Assert.Equal("http://shop/", Application.lastOpenedUrl);
	}

	/// <summary>
	/// Each step message hides and shows the tutorial objects named in the asserts. After step3, a
	/// further 1.1 seconds shows gp[0] again and starts gp[4]'s sound. step9 stores firstgame 1.
	/// </summary>
	[Fact]
	public void tutorial_steps_show_and_hide_their_objects()
	{
		using var g = new play();
		GameObject[] gp = g.find("guid (0)").GetComponent<guid>().gp;
		gp[0].SendMessage("step1");
		Assert.False(gp[0].GetComponent<Image>().enabled);
		Assert.True(gp[1].activeSelf);
		gp[0].SendMessage("step2");
		Assert.False(gp[0].activeSelf);
		Assert.True(gp[2].activeSelf);
		gp[1].SendMessage("step3");
		Assert.Equal(1, gp[6].GetComponent<guid>().con);
		Assert.False(gp[2].activeSelf);
		g.run(1.1f);
		Assert.True(gp[0].activeSelf);
		Assert.True(gp[4].GetComponent<AudioSource>().isPlaying);
		gp[2].SendMessage("step9");
		Assert.Equal(1, PlayerPrefs.GetInt("firstgame"));
		Assert.Equal(7, gp[4].GetComponent<guid>().con);
	}

	/// <summary>
	/// Several small parts are checked in turn: the dropbox toggles its list and copies the chosen
	/// text, and the helper hides every helpbox except the one whose index it is given. topplayers
	/// switches between its two clips on alternate calls.
	/// </summary>
	[Fact]
	public void small_ui_parts_do_what_they_say()
	{
		using var g = new play();
		GameObject drop = g.find("dropbox");
		drop.SendMessage("onoff");
		Assert.True(g.find("dropbox list").activeSelf);
		drop.SendMessage("click", g.find("dropbox option").GetComponent<Text>());
		Assert.Equal("option", g.text("dropbox text"));
		g.find("helper").SendMessage("hideall", "1");
		Assert.False(g.find("helpbox (0)").activeSelf);
		Assert.True(g.find("helpbox (1)").activeSelf);
		Assert.Equal(1213.7f, g.find("helprow (0)").GetComponent<RectTransform>().sizeDelta.x);
		Assert.True(g.find("helppanel (0)").transform.Find("btn1").gameObject.activeSelf);
		g.find("topplayers").SendMessage("playit", "x");
		Assert.Equal("topplayer", g.find("topplayers").GetComponent<Animation>().clip);
		g.find("topplayers").SendMessage("playit", "x");
		Assert.Equal("topplayer_down", g.find("topplayers").GetComponent<Animation>().clip);
		Assert.Equal(16f / 9f, g.find("camera").GetComponent<Camera>().aspect);
		g.find("coder").SendMessage("endanimation");
		Assert.Equal("chartlineend", g.find("coder").GetComponent<Animation>().clip);
		g.c.Poyan.diactive();
		Assert.False(g.c.Poyan.diact[1].GetComponent<Button>().interactable);
		// The same listboards answer is queued twice. Re-enabling mbtn posts readyroom a second
		// time but must not post listboards again, so only one board child exists after half a
		// second.
		string boards = "listboards {'key':'listboards','0':\"{'num':'0','hand':'3','price':'1000','comm':'10'}\"}";
		g.queue(boards);
		g.queue(boards);
		g.login();
		Assert.True(g.until(() => g.c.gpt[42].transform.childCount == 1));
		g.find("mbtn").SetActive(false);
		g.find("mbtn").SetActive(true);
		Assert.True(g.until(() => g.posts("readyroom").Length == 2));
		g.run(0.5f);
		Assert.Single(g.posts("listboards"));
		Assert.Equal(1, g.c.gpt[42].transform.childCount);
	}

	/// <summary>
	/// Text set on UniClipboard must read back unchanged. Encrypt of "hi" is pinned to one fixed
	/// output, and Decrypt must undo Encrypt on Persian text.
	/// </summary>
	[Fact]
	public void clipboard_and_cipher_round_trip()
	{
		UniClipboard.SetText("copied");
		Assert.Equal("copied", UniClipboard.GetText());
		Assert.Equal("aGk=", Cipher.Encrypt("hi"));
		Assert.Equal("سلام", Cipher.Decrypt(Cipher.Encrypt("سلام")));
	}
}

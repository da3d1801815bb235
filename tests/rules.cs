// The rules, branches and error paths the jobs rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its own play inside a using declaration, so the relay servers started for it
/// are stopped when the test method ends; board and dice then set a position and dice straight on
/// the controller, without the server's game setup.
/// </summary>
public class rules
{
	[Fact]
	public void forced_die_when_only_one_order_leaves_a_second_move()
	{
		using var g = new play();
		// white on 11 with 3 and 5: 8 further is closed, and only after the 5 can another checker use the 3
		g.board("white", (10, 1, "white"), (2, 1, "white"), (18, 2, "black"), (7, 2, "black"));
		g.dice(3, 5);
		// calculate takes the point, one above the row index, so 11 asks about the checker placed
		// on row 10 and 3 about the one on row 2; 1 is the expected result for the forced order,
		// -1 where no order is forced.
		Assert.Equal(1, g.c.hkm.calculate(11));
		Assert.Equal(-1, g.c.hkm.calculate(3));
		// Mirror for black, who runs toward lower rows: 13-8 lands on 5 and 21-5 on 16, both held
		// by two white, so from point 14 (row 13) only one order leaves a second move.
		g.board("black", (13, 1, "black"), (21, 1, "black"), (5, 2, "white"), (16, 2, "white"));
		g.dice(3, 5);
		Assert.Equal(1, g.c.hkm.calculate(14));
		// With four equal dice there is no order to choose, so the same position gives -1.
		g.dice(3, 3, 3, 3);
		Assert.Equal(-1, g.c.hkm.calculate(14));
	}

	[Fact]
	public void forced_die_for_a_checker_on_the_bar()
	{
		using var g = new play();
		g.board("white", (25, 1, "white"), (10, 1, "white"), (15, 2, "black"), (7, 2, "black"));
		g.dice(3, 5);
		// Row 25 is white's bar, and an entering white checker lands on the row one below its die
		// (a 4 ends on row 3 in the bar test): entering with the 3 reaches row 2, after which the
		// 5 is blocked at 7 and at 15; entering with the 5 reaches row 4 and leaves 10 to 13 open
		// for the 3.
		Assert.Equal(1, g.c.hkm.calculate_out(0));
		Assert.Equal(-1, g.c.hkm.calculate_out(5));
		g.board("black", (24, 1, "black"), (13, 1, "black"), (8, 2, "white"), (16, 2, "white"));
		g.dice(3, 5);
		// Black's bar is row 24 and black enters at 24 minus the die: the 3 gives 21, then 21-5=16
		// and 13-5=8 are held; the 5 gives 19 and leaves 13-3=10 open.
		Assert.Equal(1, g.c.hkm.calculate_out(25));
	}

	[Fact]
	public void forced_die_counts_bearing_off_only_once_every_checker_is_home()
	{
		using var g = new play();
		// after the 1 the straggler stands on 18 and the checker on 21 may not bear off with the 6
		g.board("white", (16, 1, "white"), (20, 1, "white"), (23, 2, "black"));
		g.dice(1, 6);
		Assert.Equal(1, g.c.hkm.calculate(17));
		// the 4 bears off the checker on 21 and the 1 does not: with 23 closed, only the 4 first leaves a second move
		g.board("white", (18, 1, "white"), (20, 1, "white"), (22, 2, "black"));
		g.dice(1, 4);
		Assert.Equal(1, g.c.hkm.calculate(21));
	}

	[Fact]
	public void a_move_needs_an_open_point_and_hits_a_lone_checker()
	{
		using var g = new play();
		g.board("white", (0, 1, "white"), (3, 2, "black"));
		g.dice(3);
		// clickrow(row, die) returns whether the move was made; row 0 plus 3 is row 3, held by two
		// black, so it is refused and the checker stays.
		Assert.False(g.c.clickrow(g.c.rows[0].gameObject, 3));
		Assert.Equal(1, g.count(0));
		g.board("white", (0, 1, "white"), (3, 1, "black"));
		g.dice(3);
		// A single black checker is hit instead: it goes to row 24, black's bar, and
		// dead_history[0] records that row.
		Assert.True(g.c.clickrow(g.c.rows[0].gameObject, 3));
		Assert.Equal("white", g.c.rows[3].nowcolor());
		Assert.Equal(1, g.count(3));
		Assert.Equal(1, g.count(24));
		Assert.Equal(g.c.deadrowblack, g.c.dead_history[0]);
		// dice(3) zeroes the other three dice, so this one move ends white's turn.
		Assert.Equal("black", g.c.nowturn);
	}

	[Fact]
	public void checkers_on_the_bar_enter_first()
	{
		using var g = new play();
		g.board("white", (25, 1, "white"), (10, 1, "white"), (1, 2, "black"));
		g.dice(2, 4);
		// While row 25 holds a white checker, a move from row 10 is refused, and entering with the
		// 2 would land on row 1, held by two black.
		Assert.False(g.c.clickrow(g.c.rows[10].gameObject, 4));
		Assert.False(g.c.clickrow(g.c.rows[25].gameObject, 2));
		Assert.True(g.c.clickrow(g.c.rows[25].gameObject, 4));
		Assert.Equal(1, g.count(3));
		Assert.Equal(0, g.count(25));
		g.board("black", (24, 1, "black"));
		g.dice(6);
		Assert.True(g.c.clickrow(g.c.rows[24].gameObject, 6));
		Assert.Equal(1, g.count(18));
	}

	[Fact]
	public void bearing_off_needs_every_checker_home_and_a_higher_die_takes_the_farthest()
	{
		using var g = new play();
		g.board("white", (20, 1, "white"), (10, 1, "white"));
		g.dice(4);
		// Row 20 plus 4 reaches 24, off the board, but the checker on row 10 is outside the home
		// rows, so bearing off is refused.
		Assert.False(g.c.clickrow(g.c.rows[20].gameObject, 4));
		// Row -1 in board puts checkers on the side's bear-off pile (firstposition[0] for white),
		// so 13 there plus those on 20 and 22 make fifteen.
		g.board("white", (20, 1, "white"), (22, 1, "white"), (-1, 13, "white"));
		g.dice(6, 4);
		// The 6 is higher than the 2 that row 22 needs, which the test expects only for the
		// farthest checker; row 20 is farther back, so 22 is refused and 20 bears off.
		Assert.False(g.c.clickrow(g.c.rows[22].gameObject, 6));
		Assert.True(g.c.clickrow(g.c.rows[20].gameObject, 6));
		Assert.Equal(14, g.c.firstposition[0].GetComponent<row>().nownumberpawn());
		// One outrow entry is left for the remaining checker; clicking it takes the fifteenth off,
		// and the test expects a checkwin post then.
		Assert.Equal(1, g.c.outrow[1].GetComponent<row>().numberslice());
		g.c.outrow[1].SendMessage("OnMouseUp");
		Assert.Equal(15, g.c.firstposition[0].GetComponent<row>().nownumberpawn());
		Assert.True(g.posted("checkwin"));
		g.board("black", (3, 1, "black"));
		g.dice(4);
		// Black runs toward lower rows, so 3 minus 4 goes past row 0 and the checker lands in
		// firstposition[1].
		Assert.True(g.c.clickrow(g.c.rows[3].gameObject, 4));
		Assert.Equal(1, g.c.firstposition[1].GetComponent<row>().nownumberpawn());
	}

	[Fact]
	public void doubles_are_played_four_times_then_the_turn_is_sent()
	{
		using var g = new play();
		g.board("white", (0, 4, "white"));
		g.dice(2, 2, 2, 2);
		// Each of the four 2s moves one checker from row 0 to row 2 while white keeps the turn;
		// only after the fourth does it pass to black, with myidcommand at 1, and a fifth click is
		// refused.
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal("white", g.c.nowturn);
			Assert.True(g.c.clickrow(g.c.rows[0].gameObject, 2));
		}
		Assert.Equal(4, g.count(2));
		Assert.Equal("black", g.c.nowturn);
		Assert.Equal(1, g.c.myidcommand);
		Assert.False(g.c.clickrow(g.c.rows[2].gameObject, 2));
	}

	[Fact]
	public void long_press_moves_with_the_chosen_die()
	{
		using var g = new play();
		g.board("white", (0, 2, "white"), (11, 1, "white"));
		g.dice(3, 5);
		Assert.Equal(2, g.c.number_row_can_move(1));
		Assert.Equal(5, g.c.maxdice());
		Assert.Equal(3, g.c.mindice());
		GameObject r = g.c.rows[0].gameObject;
		r.SendMessage("OnMouseDown");
		// 0.6 seconds of frames at 0.02 each hold the press long enough to select the row into
		// row1 and show the die chooser.
		g.run(0.6f);
		Assert.Equal(r, g.c.row1);
		Assert.True(g.c.changerdice[0].activeSelf);
		r.SendMessage("OnMouseUp");
		// The checker landing on row 3 shows the 3 was used: its slot in dicenumber drops to 0
		// while the 5 stays in slot 1, and the selection is cleared.
		g.find("clickdice (1)").SendMessage("OnMouseUp");
		Assert.Equal(1, g.count(3));
		Assert.Null(g.c.row1);
		Assert.Equal(new[] { 0, 5, 0, 0 }, g.c.dicenumber);
	}

	[Fact]
	public void pip_counts_run_toward_each_side_home()
	{
		using var g = new play();
		g.board("white", (0, 2, "white"), (23, 2, "black"));
		// White counts 24 minus the row and black the row plus one: two white on 0 give 48 and two
		// black on 23 give 48; below, with black to move, two black on 5 give 12 in text and one
		// white on 18 gives 6 in othertext.
		g.c.goal.newrand();
		Assert.Equal("48", g.c.goal.text.text);
		Assert.Equal("48", g.c.goal.othertext.text);
		g.board("black", (5, 2, "black"), (18, 1, "white"));
		g.c.goal.newrand();
		Assert.Equal("12", g.c.goal.text.text);
		Assert.Equal("6", g.c.goal.othertext.text);
	}

	[Fact]
	public void roulette_keeps_the_bet_within_its_limits_and_undo_takes_the_last_chip_back()
	{
		using var g = new play();
		roulette r = g.c.Roulette;
		r.startgame(500000, "ali", 1);
		// Chip 0 adds nothing: a click with it leaves sumcheap at 0.
		r.setcheap(0);
		g.find("field (5)").SendMessage("OnMouseUp");
		Assert.Equal("0", g.text("sumcheap"));
		r.setcheap(4);
		// Twenty-one clicks with chip 4 stop at twenty chips of 10000 each; the last click changes
		// neither the sum nor the field's count.
		for (int i = 0; i < 21; i++)
		{
			g.find("field (5)").SendMessage("OnMouseUp");
		}
		Assert.Equal("200000", g.text("sumcheap"));
		Assert.Equal(20, g.find("field (5)").GetComponent<selected>().number);
		r.clear();
		r.setcheap(2);
		g.find("field (5)").SendMessage("OnMouseUp");
		r.setcheap(3);
		g.find("field (6)").SendMessage("OnMouseUp");
		// Chip 2 on field 5 and chip 3 on field 6 total 6000; undo removes the later chip, leaving
		// 1000, so chip 3 is worth 5000.
		Assert.Equal("6000", g.text("sumcheap"));
		r.undo();
		Assert.Equal("1000", g.text("sumcheap"));
		Assert.Equal(0, g.find("field (6)").GetComponent<selected>().number);
		Assert.True(r.undoBtn.GetComponent<Button>().interactable);
		// The second undo empties the table, after which the go button is no longer interactable.
		r.undo();
		Assert.False(r.letsgoBtn.GetComponent<Button>().interactable);
	}

	[Fact]
	public void roulette_pays_a_bet_by_36_over_the_numbers_it_covers()
	{
		using var g = new play();
		roulette r = g.c.Roulette;
		r.startgame(5000, "ali", 1);
		g.find("field (37)").SendMessage("OnMouseUp");
		// The default chip stakes 1000 (5000 to 4000); finishgame pays 1000 × 36 / 12 = 3000 for
		// result 5, so field (37) counts as twelve numbers and the net win is 2000.
		r.letsgob(5);
		Assert.Equal("4000", g.text("roulette money"));
		r.finishgame();
		Assert.Equal("7000", g.text("roulette money"));
		Assert.Equal("2000", g.text("winning"));
		r.startgame(7000, "ali", 2);
		g.find("field (37)").SendMessage("OnMouseUp");
		// 13 is outside that field, so the 1000 stake is lost and the result panel shows LOSS.
		r.letsgob(13);
		r.finishgame();
		Assert.Equal("6000", g.text("roulette money"));
		Assert.Equal("LOSS", g.find("mother_roulette").transform.GetChild(1).GetChild(1).GetComponent<Text>().text);
	}

	[Fact]
	public void tournament_lottery_pairs_the_players_and_winners_advance()
	{
		using var g = new play();
		g.login();
		tournoment tm = g.c.tm;
		tm.start(1000);
		PhotonPlayer[] players = Enumerable.Range(0, 8).Select(i => new PhotonPlayer("a" + i)).ToArray();
		// With these eight players and 5 as second argument the test expects the four first-round
		// pairs below in boxes 0 to 3.
		tm.lottery(players, 5);
		string[] pairs = g.c.boxtm.Take(4).Select(b => b.GetComponent<boxtm>()).Select(b => b.username[0].text + "-" + b.username[1].text).ToArray();
		Assert.Equal(new[] { "a2-a1", "a0-a6", "a4-a5", "a3-a7" }, pairs);
		// win takes the winner first; the first two winners meet in box 4 with the second one in
		// slot 0, and a5 goes to slot 1 of box 5, which Pose reports as 2.
		tm.win("a1", "a2");
		tm.win("a6", "a0");
		tm.win("a5", "a4");
		boxtm semi = g.c.boxtm[4].GetComponent<boxtm>();
		Assert.Equal("a6", semi.username[0].text);
		Assert.Equal("a1", semi.username[1].text);
		Assert.Equal(2, g.c.boxtm[5].GetComponent<boxtm>().Pose("a5"));
		Assert.Equal(10000000, tm.alive[0]);
		Assert.Equal(new PersianSupportForSilverlight.PersianMaker().ToPersian("بررسی مرحله بعد"), g.text("tmalarms"));
		// checkwinduplicate returns false the first time a line is seen and true on the repeat.
		Assert.False(tm.checkwinduplicate("win a1"));
		Assert.True(tm.checkwinduplicate("win a1"));
	}

	[Fact]
	public void round_two_gives_one_win_when_players_of_a_half_stop_answering()
	{
		using var g = new play();
		g.login();
		tournoment tm = g.c.tm;
		tm.start(1000);
		tm.lottery(new[] { "ali", "a1", "a2", "a3", "a4", "a5", "a6", "a7" }.Select(n => new PhotonPlayer(n)).ToArray(), 2);
		// round two: ali, a3 and a6 of the first half have sent no alive for more than twenty ticks
		tm.rand = 2;
		tm.alivecont = 30;
		for (int i = 0; i < 8; i++)
		{
			tm.alive[i] = i < 3 ? 0 : 30;
		}
		tm.timer = 11;
		g.run(0.1f);
		Assert.Empty(Engine.errors);
		// The test expects one winintm to be sent, still only one after half a second more of
		// frames, with ali in slot 0 of box 6.
		Assert.True(g.until(() => g.sent("winintm").Length > 0));
		g.run(0.5f);
		Assert.Single(g.sent("winintm"));
		Assert.Equal("ali", g.c.boxtm[6].GetComponent<boxtm>().username[0].text);
	}

	[Fact]
	public void bracket_box_fills_free_slots_once()
	{
		using var g = new play();
		g.login();
		boxtm b = g.c.boxtm[0].GetComponent<boxtm>();
		// set fills slot 0, then slot 1, and ignores a third name; the logged-in player's name
		// shows green, and Pose gives 2 for a name in slot 1 and 0 for one not in the box.
		b.set("reza", null);
		b.set("ali", null);
		b.set("sara", null);
		Assert.Equal("reza", b.username[0].text);
		Assert.Equal("ali", b.username[1].text);
		Assert.Equal(Color.green, b.username[1].color);
		Assert.True(b.full());
		Assert.Equal(2, b.Pose("ali"));
		Assert.Equal(0, b.Pose("sara"));
		b.empty();
		b.set("reza", null);
		// The same name set twice is placed once, so slot 1 stays empty; set2 fills only that free
		// slot and a later set2 leaves it as it is.
		b.set("reza", null);
		Assert.Equal(string.Empty, b.username[1].text);
		Assert.False(b.full());
		b.set2("sara");
		b.set2("nima");
		Assert.Equal("sara", b.username[1].text);
	}

	[Fact]
	public void level_thresholds_grow_by_a_hundred_more_each_level()
	{
		using var g = new play();
		observer o = g.c.observerControl;
		// Level n ends at 100 + 200 + … + 100·n, so at 100, 300, 600 and 1000; a value on a bound
		// stays in the lower level (100 → 1, 300 → 2, 1000 → 4) and one above it moves up.
		Assert.Equal(new[] { "1", "1", "2", "2", "3", "4", "4", "5" },
			new[] { 0, 100, 101, 300, 301, 601, 1000, 1001 }.Select(o.levelbandi).ToArray());
	}

	[Fact]
	public void hand_leds_show_each_hand_until_the_last()
	{
		using var g = new play();
		tablo t = g.c.tablob;
		// reset(3, 1000, 10) lights one led per hand, three of five, and writes the stake with T
		// and the rake as a percentage; a stake of 0 shows Tournument.
		t.reset(3, 1000, 10);
		Assert.Equal(new[] { true, true, true, false, false }, t.leds.Select(l => l.activeSelf).ToArray());
		Assert.Equal("1000 T", t.moneytext.text);
		Assert.Equal("Rake:10%", t.comm.text);
		g.c.roomname.totalhand = 3;
		// With totalhand 3, win(1) shows hand 2 and win(0) hand 1; the fourth call, past the last
		// hand, shows hand 0 while nowhand stays at 3.
		t.win(1);
		t.win(0);
		t.win(1);
		t.win(0);
		Assert.Equal(new[] { "hand 2", "hand 1", "hand 2", "hand 0" }, t.leds.Take(4).Select(l => l.GetComponent<Image>().sprite.name).ToArray());
		Assert.Equal(3, g.c.roomname.nowhand);
		t.reset(1, 0, 0);
		Assert.Equal("Tournument", t.moneytext.text);
	}

	[Fact]
	public void long_persian_chat_is_cut_into_shaped_lines_of_35()
	{
		using var g = new play();
		var shape = new PersianSupportForSilverlight.PersianMaker();
		chat line = g.c.gpt[59].GetComponent<chat>();
		string s = string.Concat(Enumerable.Repeat("سلام", 20));
		line.set(s, "0|0|0|0");
		string[] lines = line.tx.text.Split('\n');
		Assert.Equal(4, lines.Length);
		Assert.Equal(shape.ToPersian(s.Substring(70, 10)), lines[2]);
		line.set(s.Substring(0, 70), "0|0|0|0");
		Assert.Equal(string.Empty, line.tx.text.Split('\n')[2]);
		line.set("hello there", "0|0|0|0");
		Assert.Equal("hello there", line.tx.text);
		line.set("سلام", "0|0|0|0");
		Assert.Equal(shape.ToPersian("سلام"), line.tx.text);
		InputField input = g.c.gpt[68].GetComponent<InputField>();
		input.text = "س";
		// changeFa leaves a single character and Latin text as typed and shapes a Persian word.
		g.c.gpt[68].SendMessage("changeFa");
		Assert.Equal("س", input.text);
		input.text = "abc";
		g.c.gpt[68].SendMessage("changeFa");
		Assert.Equal("abc", input.text);
		input.text = "سلام";
		g.c.gpt[68].SendMessage("changeFa");
		Assert.Equal(shape.ToPersian("سلام"), input.text);
	}

	[Fact]
	public void profile_and_card_forms_check_their_inputs_before_sending()
	{
		using var g = new play();
		g.login();
		GameObject phone = g.find("phonechange editor");
		// A 10-digit phone gives alarm 65 and sends nothing, while the 11-digit one below is
		// posted; the 3-letter password gives alarm 64 yet is kept in passwordchange, with no
		// passwordchange post.
		phone.GetComponent<InputField>().text = "0912000000";
		phone.SendMessage("change");
		Assert.Equal(play.fa(65), g.alarm());
		GameObject password = g.find("passwordchange editor");
		password.GetComponent<InputField>().text = "abc";
		password.SendMessage("change");
		Assert.Equal(play.fa(64), g.alarm());
		Assert.Equal("abc", g.c.username.passwordchange);
		phone.GetComponent<InputField>().text = "09120000000";
		phone.SendMessage("change");
		Assert.True(g.posted("phonechange"));
		Assert.Empty(g.posts("passwordchange"));
		newcart cart = g.find("newcart").GetComponent<newcart>();
		// Each form breaks one field in turn: a one-letter name, a 15-digit card, IR with 7 digits
		// and a 4-digit control number; none is posted, so after changing only the last field a
		// single newcart post carries all four values and the card field is cleared.
		string[][] forms = { new[] { "a", "1234567812345678", "IR12345678", "12345" }, new[] { "ali", "123456781234567", "IR12345678", "12345" },
			new[] { "ali", "1234567812345678", "IR1234567", "12345" }, new[] { "ali", "1234567812345678", "IR12345678", "1234" } };
		foreach (string[] form in forms)
		{
			for (int i = 0; i < 4; i++)
			{
				cart.inp[i].text = form[i];
			}
			cart.new_cart();
		}
		cart.inp[3].text = "12345";
		cart.new_cart();
		Assert.True(g.posted("newcart"));
		Assert.Contains("name=ali&cartnumber=1234567812345678&shabanumber=IR12345678&bankcontrol=12345", g.posts("newcart").Single());
		Assert.Equal(string.Empty, cart.inp[1].text);
	}

	[Fact]
	public void moves_and_oks_are_taken_only_from_the_opponent_with_the_next_id()
	{
		using var g = new play();
		g.game();
		string move = "{'key':'move','username':'{who}','id':'{id}','col1':'23','col2':'20','col3':'-100','col4':'-100','col5':'-100','col6':'-100','col7':'-100','col8':'-100','dice1':'3','dice2':'1'}";
		// A move from reza with id 2 skips id 1, and sara is not the opponent, so after a second
		// of frames row 23 still holds two and no ok is posted.
		g.msg(move.Replace("{who}", "reza").Replace("{id}", "2"));
		g.msg(move.Replace("{who}", "sara").Replace("{id}", "1"));
		g.run(1);
		Assert.Equal(2, g.count(23));
		Assert.Empty(g.posts("ok"));
		g.msg(move.Replace("{who}", "reza").Replace("{id}", "1"));
		Assert.True(g.until(() => g.count(20) == 1));
		Assert.Equal(1, g.c.otheridcommand);
		g.c.myidcommand = 3;
		g.c.oksendme = true;
		// With myidcommand at 3, an ok from reza for id 2 or from sara for id 3 leaves oksendme
		// set; only reza's ok for id 3 clears it.
		g.msg("{'key':'ok','username':'reza','id':'2'}");
		g.msg("{'key':'ok','username':'sara','id':'3'}");
		Assert.True(g.c.oksendme);
		g.msg("{'key':'ok','username':'reza','id':'3'}");
		Assert.False(g.c.oksendme);
	}
}

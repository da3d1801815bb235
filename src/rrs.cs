/// <summary>
/// hokmdice's copy of one point: whose checkers stand there and how many, so it can try moves without touching the board.
/// </summary>
public struct rrs {
	public string nowcolor;
	public int nownumberpawn;
}

using UnityEngine;

/// <summary>
/// One chip put on the roulette table, kept in order so undo can take the last one back: its value, the field index it was put on,
/// the numbers it covers, the chip object and the field object it sits on.
/// </summary>
public struct stack {
	public int cheap;
	public int select;
	public int[] shine;
	public GameObject cheapObj;
	public GameObject pos;
}

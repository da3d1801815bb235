/*
 * Scores candidate pairs of own rows for a move. joftsaz records each pair of myturn rows whose
 * gap matches the dice difference. Each one goes into moves with a score from Rowimportant.
 */
using UnityEngine;

public class robot : MonoBehaviour {

	public controler control;
	private struct Tmove{
		public int col1;
		public int col2;
		public int important;
	}
	private Tmove [] moves;
	private int controlMove;
	public string myturn;
	void Start () {
	}

	public void move(){

		for (int i = 0; i < 24; i++) {
			
				
		}

	}
	private void normal_move(){
	
	}
	private void joftsaz(){

		for (int i = 0; i < 24; i++) {
			if (control.rows[i].nowcolor()==myturn){

				// Because j starts at i, a row is also paired with itself, which matches when both
				// dice are equal.
				for (int j =i;j < 24; j ++){
					if (control.rows[j].nowcolor() == myturn && checkjoftsaz (i , j)){
						moves [controlMove].col1 = i;
						moves [controlMove].col2 = j;
						// For example, rows 2 and 5 give 5 + 3 = 8, so rows[8] is scored.
						moves[controlMove].important = Rowimportant(max(i,j)+dec (i,j));
						controlMove ++;
					}
				}
			}
		}

	}
	private bool checkjoftsaz(int i ,int j){
		int k = dec( i ,  j);
		// The gap k is also used as the index of the row checked for ownership or a single pawn.
		if ( k == dec(control.dicenumber[0],control.dicenumber[1]) ) {
			if( control.rows[k].nowcolor() == myturn || control.rows[k].nownumberpawn()==1 ){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// An example score: row 3, owned by myturn with nownumber() 1, gives 1 + 1 + 1 = 3. Row 3
	/// owned by the opponent also gives 3.
	/// </summary>
	private int Rowimportant(int i){
		int importantint = 1;
		if (i >= 0 && i < 6){
			importantint ++;
		}
		if ( control.rows[i].nowcolor() != myturn){
			importantint ++;
		}
		if (control.rows[i].nowcolor() == myturn ){
			if(control.rows[i].nownumber()>1){
				importantint --;
			}
			else{
				importantint ++;
			}
		}
		return importantint;
	}


	private int dec(int i , int j){
		return Mathf.Abs (i - j);
	}
	private int max(int i, int  j){
		if(i>j){
			return i;
		}
		return j;
	}
}

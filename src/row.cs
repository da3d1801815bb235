/*
 * One board point stacking up to 15 pawns in nowpawn, with slice objects as their positions. color
 * tracks the owner of the top pawn and is empty when the point is empty. movein and moveout push
 * and pop the top pawn, capture a lone opposing pawn, and re-space the stack at four or more. A
 * short click asks bbrain.hkm which die applies. Holding past 0.5 s sets bbrain.row1 and shows
 * changerdice.
 */
using UnityEngine;
using System;
public class row : MonoBehaviour {
	public string color;
	/// <summary>
	/// Board position; 0 and 25 go through calculate_out, and negative values route clicks to
	/// clickout.
	/// </summary>
	public int number;
	public GameObject[]  slice;
	public GameObject[] nowpawn;
	public controler bbrain;
	void Start () {
		new_rand () ;
		
	}
	private bool onmoused;
	private float timer;
	void Update () {
		if(onmoused){
			timer+= Time.deltaTime;
		}
		// Once the hold passes 0.5 s, row1 is set every frame until OnMouseUp resets the timer. A
		// non-null row1 then blocks clicks on every row.
		if(timer > 0.5){

			bbrain.row1 = gameObject;
			bbrain.changerdice[0].transform.position = lastpawn().transform.position;

			bbrain.changerdice[0].SetActive(true);
		}
	}
	public string nowcolor(){
		return color;
	}
	public int nownumber(){
		return number;
	}
	public int nownumberpawn(){
		int i;
		int num=0;
		// This scans all 15 slots, so gaps are counted too; the other methods assume pawns fill a
		// prefix.
		for (i=14 ; i>-1 ; i--){
			if (nowpawn[i] != null){
				num++;
			}
		}
		return num;
	}
	public void onled(){
		
	}
	public void new_rand (){
		
		color = string.Empty;
		
		if (nownumberpawn () > 0) {
			color = lastpawn ().GetComponent<pawn> ().color;
		}
	}
	public void setnewsprite(Sprite sp){
		int i;
		for ( i=14; i>-1 ; i--){
			slice[i].GetComponent<SpriteRenderer>().sprite=sp;
		}
	}
	public GameObject lastpawn(){
		int i;
		for ( i=14; i>-1 ; i--){
			if (nowpawn[i] != null){
				
				return nowpawn[i];
			}
		}
		return null;
	}
	/// <summary>
	/// With 3 pawns this returns slice[2]; an empty row returns slice[0].
	/// </summary>
	public GameObject lastslice(){
		if ( nownumberpawn () > 0 ){
			return slice [nownumberpawn ()-1];
		}
		return slice[nownumberpawn()];
		
	}
	/// <summary>
	/// Returns null when all 15 slices are visible. showlast swallows the exception this causes.
	/// </summary>
	public GameObject firstslice(){
		int i;
		for (i = 0 ; i<15 ; i++){
			if (slice[i].GetComponent<SpriteRenderer>().enabled == false ) {
				return slice [i];
			}
		}
		return null;
	}
	public int numberslice (){
		int i;
		int num=0;
		for (i = 0 ; i<15 ; i++){
			if (slice[i].GetComponent<SpriteRenderer>().enabled == true ) {
				num++;
				
			}
		}
		return num;
	}
	/// <summary>
	/// Hides only the highest visible slice and clears the pawn slot at that same index.
	/// </summary>
	public void clearslice ( ){
		int i;
		for (i = 14 ; i>=0 ; i--){
			if (slice[i].GetComponent<SpriteRenderer>().enabled == true ) {
				
				slice[i].GetComponent<SpriteRenderer>().enabled = false;
				nowpawn[i] = null;
				
				break;
			}
		}
	}
	public void emptyslice ( ){
		int i;
		for (i = 0 ; i<15 ; i++){
			slice[i].GetComponent<SpriteRenderer>().enabled = false;
			
		}
	}
	/// <summary>
	/// The captured pawn's color picks the dead row recorded in dead_history. The index is half the
	/// count of filled row_history slots 0 to 7; for example, 3 filled slots gives 1.
	/// </summary>
	public  void dead() {
		lastpawn().GetComponent<pawn> ().dead ();
		int num=0;
		int i;
		for (i = 7 ; i>=0 ; i--){
			if(bbrain.row_history[i] != null){
				num++;
			}
		}

		if (color == "white") {
			
			bbrain.dead_history [num / 2] = bbrain.deadrowwhite;
			
		}
		if (color == "black") {
			bbrain.dead_history [num / 2] = bbrain.deadrowblack;
			
		}
		// movein only calls this when the row holds a single pawn, which is expected at slot 0.
		nowpawn [0] = null;
	}
	public  void moveout(Vector3 distance) {
		// If the row is empty, lastpawn is null. While observing, the exception then ends
		// observation and alarms before any slot is touched.
		try{
			lastpawn().transform.position = distance;
		}catch(Exception e){
			Debug.Log(e);
			if(bbrain.observe){
				bbrain.OutObserve();
				bbrain.clearslice();
				bbrain.alarms(99);
				return;
			}
		}
		nowpawn [nownumberpawn()-1] = null;
		if (nownumberpawn () == 0) {
			color = string.Empty;
			
		}
		// For example, with number 15 and myturn "black", the stack is minimized and spreads
		// downward; below 13, the directions swap.
		if (nownumberpawn () >= 4){
			if(number >12){
				if(bbrain.myturn=="black"){
					minimize(0.15f);
				}else{
					maximize(0.15f);
				}
				
			}
			else if (bbrain.myturn =="black"){
				maximize(0.15f);
			}else{minimize(0.15f);}
			
		}


	}
	/// <summary>
	/// A pawn landing on a lone opposing pawn captures it. forbiddenpawn is reset, then set to this
	/// row when white lands above 18 or black lands below 7.
	/// </summary>
	public void movein(GameObject ppawn) {

		try{
		if ( ppawn != null){ 
			if ( nownumberpawn ()==1 ) {
				if( color != ppawn.GetComponent<pawn>().color){
					
					
					dead ();	
					bbrain.forbiddenpawn=null;
					if(ppawn.GetComponent<pawn>().color=="white" && number>18){
						bbrain.forbiddenpawn = gameObject;
					}
					if(ppawn.GetComponent<pawn>().color=="black" && number<7){
						bbrain.forbiddenpawn = gameObject;
					}
				} 
				
			}
			color = ppawn.GetComponent<pawn>().color;
				
		
				
				try{
					// The new pawn goes into the next free slot. A 16th pawn overflows the array
					// and is caught.
					nowpawn[nownumberpawn() ] = ppawn;
				}catch(Exception e){

					bbrain.setlog(  "moveother0"+e);
					if(bbrain.observe){
						bbrain.OutObserve();
						bbrain.clearslice();
						bbrain.alarms(99);
						return;
					}
				}
				// The sorting order equals the new count, so the newest pawn draws above the ones
				// under it.
				lastpawn().GetComponent<SpriteRenderer>().sortingOrder=nownumberpawn();
				
				if ( nownumberpawn() >= 4){
					if(number >12){
						if(bbrain.myturn=="black"){
							minimize(0.15f);
						}else{
							maximize(0.15f);
						}
						
					}
					else if (bbrain.myturn =="black"){
						maximize(0.15f);
					}else{minimize(0.15f);}
					
				} 
			
		}else{
			bbrain.setlog("ppawn null");
		}
		}catch(Exception e){
			bbrain.setlog("move in "+e);
		}
	}
	public  void click(){
		Debug.Log(number);
		
		// Clicks are ignored while gpt[55] is active or a held row is pending in row1.
		if ( ! bbrain.gpt [55].active && bbrain.row1 == null) {
			int die = 0;
			if(number==0 ||  number ==25){
				die = bbrain.hkm.calculate_out(number);
			}else{
				
				die= bbrain.hkm.calculate(number);
			}
			Debug.Log("b is "+die);
			// If hkm names one die, that die is used. Otherwise, if maxd is set the larger die is
			// tried first, else the smaller one, and the other is tried when clickrow returns
			// false.
			if( die > -1 ) {
				bbrain.clickrow(gameObject,bbrain.dicenumber[die]);
			}else if(bbrain.maxd){
				if(!bbrain.clickrow(gameObject,bbrain.maxdice())){
					bbrain.clickrow(gameObject,bbrain.mindice());
				}

			}else{
				if(!bbrain.clickrow(gameObject,bbrain.mindice())){
					bbrain.clickrow(gameObject,bbrain.maxdice());
				}
				
			}
			
		}
	}
	public void clickout(){
		Debug.Log("clickout");
		bbrain.clickrowout( gameObject);
		
		
	}
	public void lampon(){
		lastpawn ().GetComponent<Animation> ().enabled= false;
		if (bbrain.myturn == "black") {
			lastpawn ().GetComponent<SpriteRenderer> ().color = Color.black;
		} else {
			lastpawn ().GetComponent<SpriteRenderer> ().color = Color.green;
		}
		
	}
	public void lampoff(){
		lastpawn ().GetComponent<Animation> ().enabled= false;
		lastpawn ().GetComponent<SpriteRenderer> ().color = Color.white;
		bbrain.allledoff ();
		
		}
	public void showlast(){
		try{
			firstslice().GetComponent<SpriteRenderer>().enabled = true;
		}catch(Exception){}
		
	}
	void OnMouseDown(){

		// A hold only arms when two dice remain, number_row_can_move(number) is 2, this row
		// belongs to myturn, and hkm finds no single-die move.
		if (bbrain.numberdice_exist () == 2 && bbrain.number_row_can_move (number) == 2 && bbrain.myturn == color ) {
			if (bbrain.myturn == "white") {
				if(bbrain.deadrowwhite.GetComponent<row>().nownumberpawn()>0 && gameObject == bbrain.deadrowwhite.gameObject && bbrain.hkm.calculate(number) < 0 && bbrain.hkm.calculate_out(number) < 0){
					onmoused = true;
				}

			}
			else if (bbrain.myturn =="black"){
				if(bbrain.deadrowblack.GetComponent<row>().nownumberpawn()>0&& gameObject == bbrain.deadrowblack.gameObject  && bbrain.hkm.calculate(number) <0  && bbrain.hkm.calculate_out(number) < 0){
					onmoused = true;
				}
				
			}
			
		
			if(bbrain.deadrowblack.GetComponent<row>().nownumberpawn()==0  && bbrain.deadrowwhite.GetComponent<row>().nownumberpawn()==0  && bbrain.hkm.calculate(number) < 0   && bbrain.hkm.calculate_out(number) < 0 ){
				onmoused = true;
			}
			if(bbrain.myturn == "white"  && bbrain.deadrowwhite.GetComponent<row>().nownumberpawn()==0   && bbrain.hkm.calculate(number) < 0  && bbrain.hkm.calculate_out(number) < 0 ){
				onmoused = true;
			}
			if(bbrain.myturn == "black" && bbrain.deadrowblack.GetComponent<row>().nownumberpawn()==0  && bbrain.hkm.calculate(number) < 0  && bbrain.hkm.calculate_out(number) < 0 ){
				onmoused = true;
				
			}
			
			
			
		}
	}
	void OnMouseUp(){
		onmoused = false;
		timer = 0;
		if (bbrain.row1 != null){
			return;
		}
		if(number > -1) {
			click();
		}

		else {clickout();}
	}
	public void minimize(float y){
		int i;
		float spacing;
		float maxheight = 3;
		// The stack is squeezed into 3 units; with 6 pawns, slices sit 0.5 apart below slice 0,
		// which stays fixed.
		spacing = maxheight / nownumberpawn ();
		for (i = 1 ; i<15 ; i ++){
			slice[i].transform.position = new Vector3 ( slice[0].transform.position.x ,slice[0].transform.position.y -i*spacing , 0 );
		}
		for (i = 1 ; i<15 ; i ++){
			if(nowpawn[i] != null){
				nowpawn[i].transform.position = slice[i].transform.position;
			}
		}
	}
	public void maximize(float y){
		int i;
		float spacing;
		float maxheight = 3;
		spacing = maxheight / nownumberpawn ();
		for (i = 1 ; i<15 ; i ++){
			slice[i].transform.position = new Vector3 ( slice[0].transform.position.x ,slice[0].transform.position.y +i*spacing , 0 );
		}
		for (i = 1 ; i<15 ; i ++){
			if(nowpawn[i] != null){
				
				nowpawn[i].transform.position = slice[i].transform.position;
			}
		}
		
	}
	/// <summary>
	/// Lays out the slices 0.75 apart, with direction set by myturn and number &lt;= 12. It then
	/// loads x pawns found by name from offset y: x = 2 with y = 5 finds "b-pawn (5)" and "b-pawn
	/// (6)".
	/// </summary>
	public void startb(int x,int y, string colorb){
		color = colorb;
		int i;
		
		
		
			if (bbrain.myturn == "black") {
				for (i = 1; i < 15; i ++) {
					if(number <=12){
						slice[i].transform.position = new Vector3 (slice [0].transform.position.x, slice [0].transform.position.y + i*0.75f, 0);
					}
					else{
						slice[i].transform.position = new Vector3 (slice [0].transform.position.x, slice [0].transform.position.y - i*0.75f, 0);

					}

				}
			}
			if (bbrain.myturn =="white"){
				for (i = 1 ;i < 15; i ++) {
					if(number <=12){
						slice[i].transform.position = new Vector3 (slice [0].transform.position.x, slice [0].transform.position.y - i*0.75f, 0);
					}
					else{
						slice[i].transform.position = new Vector3 (slice [0].transform.position.x, slice [0].transform.position.y + i*0.75f, 0);
						
					}
				}
			}

		
		if (colorb == "black") {
			for (i = 0; i < x; i ++){
				nowpawn [i] = GameObject.Find("b-pawn (" + (i + y) + ")");
				if (nowpawn [i] != null) {
					nowpawn [i].transform.position = slice [i].transform.position;
					nowpawn [i].GetComponent<SpriteRenderer> ().sortingOrder = i +1 ;
				}
			}
		}
		if (colorb == "white") {
			for (i = 0; i < x; i ++){
				nowpawn [i] = GameObject.Find("w-pawn (" + (i + y) + ")");
				if (nowpawn [i] != null) {
					nowpawn [i].transform.position = slice [i].transform.position;
					nowpawn [i].GetComponent<SpriteRenderer> ().sortingOrder = i +1 ;
				}
			}
		}
		// Slots from x to 14 are cleared so that the pawn count equals x.
		for (i = x; i < 15; i ++){
			
				nowpawn [i] = null;
		}
	}
}

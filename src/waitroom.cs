using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The list of rooms waiting for a second player (the readyroom message). A row's play button marks it busy for a few
/// seconds so one click sends one join.
/// </summary>
public class waitroom : MonoBehaviour {
	public GameObject sample;
	public GameObject mother;
	public bool bussy;
	float timer;
	List<GameObject> rows = new List<GameObject>();

	void Update () {
		if(bussy){
			timer+=Time.deltaTime;
			if(timer>3){
				bussy=false;
			}
		}
	}
	public void nowbussy(){
		bussy=true;
		timer=0;
	}
	/// <summary>
	/// Replaces the rows with one per entry: room, username, money and hand.
	/// </summary>
	public void getlist(JsonData data){
		for(int i=0;i<rows.Count;i++){
			Destroy(rows[i]);
		}
		rows.Clear();
		for(int i=0;i<data.Count;i++){
			GameObject row=Instantiate(sample, new Vector3(2, 0, 0), Quaternion.identity);
			row.transform.SetParent(mother.transform, false);
			row.GetComponent<rowgame>().set_room(data[i]["room"].ToString(),data[i]["username"].ToString(),data[i]["money"].ToString(),data[i]["hand"].ToString());
			rows.Add(row);
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The crash-game chart (on websocketenfegar.mothergraph): while a round runs it puts a copy of dot under itself
/// every 0.1 s of the round, at (seconds * xscale, (multiplier - 1) * yscale). delete() clears the line.
/// </summary>
public class StreamingGraph : MonoBehaviour {
	public websocketenfegar source;
	public GameObject dot;
	public float xscale = 0.5f;
	public float yscale = 1f;
	List<GameObject> dots = new List<GameObject>();
	// The round time of the last dot.
	float last;

	void Update () {
		if (source.status != "ingame") {
			return;
		}
		// The round time went back: a new round started over the old line.
		if (dots.Count > 0 && source.intime < last) {
			delete();
		}
		// (a little under 0.1 so that frame times adding up to 0.1 count as 0.1)
		if (dots.Count == 0 || source.intime - last >= 0.099f) {
			adddot();
		}
	}
	void adddot(){
		GameObject d = Instantiate(dot, Vector3.zero, Quaternion.identity);
		d.transform.SetParent(transform, false);
		d.transform.localPosition = new Vector3(source.intime * xscale, (source.multiplier() - 1) * yscale, 0);
		d.SetActive(true);
		dots.Add(d);
		last = source.intime;
	}
	public void delete(){
		int i;
		for (i = 0; i < dots.Count; i++) {
			Destroy(dots[i]);
		}
		dots.Clear();
		last = 0;
	}
}

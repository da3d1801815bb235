/*
 * An empty behaviour whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using PersianSupportForSilverlight;

public class board : MonoBehaviour {

	void Start()
	{

	}

	void Update(){

	}

}

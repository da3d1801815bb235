/*
 * Shows one roulette result: the sprite for the number and the absolute difference between stake
 * and win. When the stake is larger, the row is marked LOSS in lossColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class rowrolette : MonoBehaviour {
	public Color lossColor;
	public Image img;
	public Sprite[] number;
	public Text[] txt;
	public void  set(int sumcheap,int wincheap,int num)
	{
			int a=sumcheap-wincheap;
			if(a>0)
			{
				txt[1].color=lossColor;
				txt[0].color=lossColor;
				txt[1].text="LOSS";
			}

			img.sprite=number[num];
			a=Mathf.Abs(a);
			txt[0].text=a.ToString();
	}
	}

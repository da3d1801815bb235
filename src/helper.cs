/*
 * Collapses every expandable entry except the one at index u by resetting its grandparent's
 * height, restoring its buttons and hiding the box. An index outside the array collapses them all.
 */
using UnityEngine;

public class helper : MonoBehaviour
{
    public GameObject[] box;
    public void hideall(int u)
    {
        for(int i=0;i<box.Length;i++)
        {
            if(i!=u)
            {
                box[i].transform.parent.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(1213.7f,95.9f);
                box[i].transform.parent.Find("btn1").gameObject.SetActive(true);
                box[i].transform.parent.Find("btn1 (1)").gameObject.SetActive(false);
                box[i].SetActive(false);     
            }
        }
    }
}

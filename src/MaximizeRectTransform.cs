/*
 * Widens a scroll view's content to a multiple of the viewport width, and places a RectTransform
 * by one of its corners.
 */
using UnityEngine;

public class MaximizeRectTransform : MonoBehaviour {

	public int multiplyFactor;
	public GameObject ScrollView;

	// Use this for initialization
	void Start () {

		gameObject.GetComponent<RectTransform>().pivot = Vector2.zero;
		// sizeDelta is the size beyond the anchors' span. With unstretched anchors, a viewport 800
		// wide and multiplyFactor 3 give a width of 2400, growing right from the bottom-left pivot
		// set above.
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(ScrollView.GetComponent<RectTransform>().rect.width * multiplyFactor, 0);
	}

	public void ResetPosition()
	{
		// Zeroes only the anchored x, keeping y.
		Vector3 originalPos = gameObject.GetComponent<RectTransform>().anchoredPosition;
		gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, originalPos.y, originalPos.z);
	}

	//Sets lower left corner to position
    public void SetLeftBottomPosition(RectTransform trans, Vector2 newPos){
       // localPosition locates the pivot, so the corner is offset by the pivot's share of the
       // size. For example, width 100, pivot.x 0.5 and newPos.x 10 give x = 60; the right and top
       // variants use 1 - pivot instead.
       trans.localPosition = new Vector3(newPos.x + trans.pivot.x * trans.rect.width, newPos.y  + trans.pivot.y * trans.rect.height, trans.localPosition.z);
    }
 
    //Sets upper left corner to position
    public void SetLeftTopPosition(RectTransform trans, Vector2 newPos){
       trans.localPosition = new Vector3(newPos.x + trans.pivot.x * trans.rect.width, newPos.y - (1f-trans.pivot.y) * trans.rect.height, trans.localPosition.z);
    }
 
    //Sets lower right corner to position
    public void SetRightBottomPosition(RectTransform trans, Vector2 newPos){
       trans.localPosition = new Vector3(newPos.x - (1f - trans.pivot.x) * trans.rect.width, newPos.y + trans.pivot.y * trans.rect.height, trans.localPosition.z);
    }
 
    //Sets upper right corner to position
    public void SetRightTopPosition(RectTransform trans, Vector2 newPos){
       trans.localPosition = new Vector3(newPos.x - (1f - trans.pivot.x) * trans.rect.width, newPos.y  - (1f - trans.pivot.y) * trans.rect.height, trans.localPosition.z);
    }

	
	// Update is called once per frame
	void Update () {
	}
}

/*
 * Steps selectType1.nowPage left and right, keeping it within 0 to maxPage-1.
 */
using UnityEngine;
using UnityEngine.UI;


public class levelSelect2 : MonoBehaviour {

	public SelectType1 selectType1;

	public Text nowPage;
	// Use this for initialization
	void Start () {
		FreshPage ();
	}
	
	public void OnLeft()
	{
		if(selectType1.nowPage>0)
		{
			selectType1.nowPage--;
			FreshPage();
		}
	}
	public void OnRight()
	{
		if(selectType1.nowPage<selectType1.maxPage-1)
		{
			selectType1.nowPage++;
			FreshPage();
		}

	}

	public void FreshPage()
	{
		// Shown 1-based: nowPage 0 displays "1".
		nowPage.text=(selectType1.nowPage+1).ToString();
	}
}

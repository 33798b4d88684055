/*
 * Cycles a UI Text through the strings in strs, starting just after a random index. It swaps to
 * the next string every changetime seconds and fades each new string in from transparent over half
 * a second.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class ChangeText : MonoBehaviour {
	public string[] strs;
	public int nowIndex;
	public float changetime=2.0f;

	void Start () {
		nowIndex = UnityEngine.Random.Range (0, strs.Length);
		Change ();
	}

	void Change()
	{
		nowIndex++;

		if (nowIndex >= strs.Length) {
			nowIndex = 0;
		}

		GetComponent<UnityEngine.UI.Text> ().text = strs [nowIndex];

		Invoke ("Change", changetime);

		GetComponent<UnityEngine.UI.Text> ().color = new Color (GetComponent<UnityEngine.UI.Text> ().color.r, GetComponent<UnityEngine.UI.Text> ().color.g, GetComponent<UnityEngine.UI.Text> ().color.b, 0);
		GetComponent<UnityEngine.UI.Text> ().DOFade (1.0f, 0.5f);
	}
}

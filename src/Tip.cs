/*
 * Pauses the game while shown. After one second, a mouse click closes it and restores timeScale to
 * 1.
 */
using UnityEngine;
using DG.Tweening;

public class Tip : MonoBehaviour {
    public bool readOver;
	void Start () {
        DOVirtual.DelayedCall(1, ReadOver);
        Time.timeScale = 0;
	}
    void ReadOver()
    {
        readOver = true;
    }
    void Update()
    {
        if (readOver&&Input.GetMouseButtonDown(0))
        {
            Destroy(gameObject);
            Time.timeScale = 1;
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A UI piece known by a key that grows in when shown and shrinks out when hidden. It runs on
/// real time, so it works while the game is paused.
/// </summary>
public class UITween : MonoBehaviour
{
    public string key;
    public float duration = 0.2f;
    private bool shown = true;

    /// <summary>
    /// Every UITween of that key, whether its object is active or not.
    /// </summary>
    static List<UITween> FindTweens(string key)
    {
        List<UITween> list = new List<UITween>(Resources.FindObjectsOfTypeAll<UITween>());
        list.RemoveAll(tween => tween.key != key);
        return list;
    }

    public static void ShowTween(string key)
    {
        foreach (UITween tween in FindTweens(key))
            tween.Show();
    }

    public static void HideTween(string key)
    {
        foreach (UITween tween in FindTweens(key))
            tween.Hide();
    }

    public static void SetTweenHide(string key)
    {
        foreach (UITween tween in FindTweens(key))
            tween.SetHide();
    }

    public void Show()
    {
        shown = true;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        shown = false;
    }

    /// <summary>
    /// Shown at once, without growing in.
    /// </summary>
    public void SetShow()
    {
        shown = true;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
    }

    public void SetHide()
    {
        shown = false;
        transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
    }

    void Update()
    {
        float scale = Mathf.MoveTowards(transform.localScale.x, shown ? 1 : 0, Time.unscaledDeltaTime / duration);
        transform.localScale = Vector3.one * scale;
        if (!shown && scale == 0)
            gameObject.SetActive(false);
    }
}

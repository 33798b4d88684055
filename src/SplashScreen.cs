using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class SplashScreen : MonoBehaviour {

    #region args
    [System.Serializable]
    public class SplashImage
    {
        public Sprite splashSprite;
        public bool useScale;
        [Range(0.5f, 3)]
        public float showDuration = 0.5f;
        [Range(0.5f, 3)]
        public float keepDuration = 0.5f;
        [Range(0.5f, 3)]
        public float hideDuration = 0.5f;
       
    }
    public Image splashImage;//背景图片
    public SplashImage[] splashAnims;
    AsyncOperation async = null; // 异步对象
    private Image lastLogo;
    private bool haveHideLastLogo;
    private bool showLogoAnimOver;
    private bool loadAssetOver;

    #endregion


    // Use this for initialization
    void Start () {
        // The load starts one second later, and the scene switches only once the logo sequence
        // completes.
        ShowLogo(() => { ChangeScene(); });
        Invoke("Load_Scene", 1);//场景一加载就 调用协程加载一号场景     
    }


    public void ShowLogo(Action _callBack = null)
    {
        Sequence logoAnim = DOTween.Sequence();
        Sequence scaleAnim = DOTween.Sequence();
        for (int i = 0; i < splashAnims.Length; i++)
        {
            Sequence single = DOTween.Sequence();
            // One copy of the template image per entry; each copy fades in, holds and fades out in turn.
            Image logoItem = CopyObj(splashImage.gameObject, splashImage.transform.parent).GetComponent<Image>();
            logoItem.sprite = splashAnims[i].splashSprite;
            lastLogo = logoItem;
            // Starts fully transparent so the DOColor tween fades in from clear.
            logoItem.color = Color.clear;
           Tween showlogo = logoItem.DOColor(Color.white, splashAnims[i].showDuration);
          Tween hideLogo=  logoItem.DOColor(Color.clear, splashAnims[i].hideDuration);
            single.Append(showlogo);
            single.AppendInterval(splashAnims[i].keepDuration);
            single.Append(hideLogo);
            if (splashAnims[i].useScale)
            {
                // Scaling runs as a separate sequence in parallel with the fades, only for entries
                // with useScale set.
                // Grows 10% over show+keep+hide; with all three at 0.5 the scale runs 1.5 seconds.
                Tween logoScale= logoItem.transform.DOScale(logoItem.transform.localScale * 1.1f, splashAnims[i].showDuration + splashAnims[i].keepDuration + splashAnims[i].hideDuration);
                scaleAnim.Append(logoScale);
            }
            else
            {
                // Holds the entry's time, so the next entry's scale runs with its own fades.
                scaleAnim.AppendInterval(splashAnims[i].showDuration + splashAnims[i].keepDuration + splashAnims[i].hideDuration);
            }
            logoAnim.Append(single);
        }
        logoAnim.PlayForward();
        scaleAnim.PlayForward();
        logoAnim.OnComplete(() =>
        {
            if (_callBack != null)
            {
                _callBack();
            }
        });
    }


    public void HideLastLogo(Action _callBack = null)
    {
        // Runs only once; later calls do nothing and never fire their callback.
        if (!haveHideLastLogo)
        {
            haveHideLastLogo = true;
            lastLogo.DOColor(Color.clear, splashAnims[splashAnims.Length - 1].hideDuration).OnComplete(() =>
            {
                if (_callBack != null)
                {
                    _callBack();
                }
            });
        }
    }

    public void Load_Scene()
    {
        StartCoroutine(LoadScene());
    }
    IEnumerator LoadScene()
    {
        // 异步加载一个场景
        async = Application.LoadLevelAsync (1);
        // Unless the logo sequence is already over, the load waits at 0.9 until ChangeScene allows the switch.
        async.allowSceneActivation = showLogoAnimOver;
        while (async.progress < 0.9f) // 因为协程执行优先于Update，所以判定progress为0.9时，其实是加载完毕了
        {
            yield return new WaitForEndOfFrame();
        }
        loadAssetOver = true;
        yield return new WaitForEndOfFrame();
    }

    // 场景切换
    public void ChangeScene()
    {
        // Before the load has started, LoadScene allows the switch itself.
        showLogoAnimOver = true;
        if (async != null)
            async.allowSceneActivation = true;      
    }


    public GameObject CopyObj(GameObject _Prefab, Transform _parent)
    {
        GameObject item = Instantiate(_Prefab) as GameObject;
        // SetParent keeps world position by default, so local scale and position are copied back
        // from the template below.
        item.transform.SetParent(_parent);
        item.SetActive(true);
        item.transform.localScale = _Prefab.transform.localScale;
        item.transform.localPosition = _Prefab.transform.localPosition;
        return item;
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;

/// <summary>
/// One entry in the related-apps list, showing the app's icon and an installed or not-installed
/// badge.
/// </summary>
public class Extend_ScrollViewAppsItem : MonoBehaviour {

    /// <summary>
    /// app 对象信息
    /// </summary>
    public Extend_App app;

    /// <summary>
    /// app的icon图片
    /// </summary>
    public Image imageIcon;
    public Image imageDownload;
    public Image imageDownloaded;


    public AudioClip audioClick;

    /// <summary>
    /// The icon loads asynchronously, so the badge is already correct while the icon is still
    /// loading.
    /// </summary>
    public void Init(ref Extend_App app)
    {
        Debug.Log("------------Init1-------");
        this.app = app;
        CheckIsDownloadAndSetImage();

        Debug.Log("------------Init2-------");
        StartCoroutine(LoadIcon());
        Debug.Log("------------Init3-------");
    }

    /// <summary>
    /// Exactly one of the two badges is enabled at a time, chosen from app.isInstalled.
    /// </summary>
    public void CheckIsDownloadAndSetImage(){
        if(app.isInstalled)
        {
            imageDownload.enabled = false;
            imageDownloaded.enabled = true;
        }
        else
        {
            imageDownload.enabled = true;
            imageDownloaded.enabled = false;
        }
    }

    /// <summary>
    /// 加载图标数据协同程序
    /// </summary>
    private IEnumerator LoadIcon()
    {
        Debug.Log("-------enter LoadIcon----");
        #region 加载图片
        //开始异步处理图片资源

        //获取icon名称
        string iconName = app.icon.Substring(app.icon.LastIndexOf('/') + 1);

        // Only the file name after the last '/' of app.icon is used, so the icon is read from
        // iconPath and not from the full source path.
        UnityWebRequest request = UnityWebRequestTexture.GetTexture(Extend_AppsConfig.iconPath + "/" + iconName);

        Debug.Log("-----------" + request.url + "------------");

        yield return request.Send();

        // A failed read leaves the item with its default image.
        Texture2D textureLoaded = request.isNetworkError ? null : DownloadHandlerTexture.GetContent(request);
        request.Dispose();
        if (textureLoaded == null)
        {
            yield break;
        }
        // 异步处理图片完成后, 把处理完的图片贴在 UI 上

        Sprite newSprite = Sprite.Create(textureLoaded, new Rect(0, 0, textureLoaded.width, textureLoaded.height), new Vector2(0.5f, 0.5f));

        imageIcon.sprite = newSprite;

        //加载完成数据后，激活按钮
        gameObject.SetActive(true);

        if (newSprite != null)
        {
            Debug.Log("-----------create icon newSprite success ------------");
        }
        #endregion
    }


    /// <summary>
    /// 点击商品区按钮
    /// </summary>
    public void OnButtonDown()
    {
        AudioPlayer.GetInstance().PlayAudio(this, audioClick, -1, 0.0f, 1.0f);
        
        //已安装则打开，否则前往商店
        if (app.isInstalled)
        {
            app.Open();
        }
        else
        {
            app.GetFromStore();
        }
    }

    /// <summary>
    /// Returning from the store or another app refocuses this one, so the badge is refreshed here
    /// to pick up a fresh install.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        // 判断当前app是否已安装
        CheckIsDownloadAndSetImage();
    }
}

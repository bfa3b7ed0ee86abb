/*
 * Loads the extension-app list from an XML file under StreamingAssets and turns its app entries
 * into Extend_App objects. GetAppsConfig has to complete before GetApps returns anything. The
 * parsed document is cached statically, so later loads return at once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.Networking;

public class Extend_AppsConfig
{
    static XmlDocument appsConfig = null;
    static string xmlDownLoadUrl = string.Empty;
    static string xmlPath = Application.streamingAssetsPath + "/Extend/Config/ExtendConfig.xml";
    public static string iconPath = Application.streamingAssetsPath + "/Extend/Icon";

    public static IEnumerator GetAppsConfig()
    {
        Debug.Log("---------GetAppsConfig1---------");
        // Once the document is cached, the coroutine ends without sending a request.
        if (appsConfig != null) yield break;

        Debug.Log("---------GetAppsConfig2---------");
        Debug.Log("xmlPath:" + xmlPath);
        UnityWebRequest request = UnityWebRequest.Get(xmlPath);
        yield return request.Send();
        if(request.isNetworkError){
            Debug.Log("---------GetAppsConfig2 Error---------");
        }
        // Parsing runs even after a network error, so a failed read can throw here; the cache is
        // set only once the text has parsed, so a later call reads the config again.
        XmlDocument config = new XmlDocument();
        Debug.Log(request.downloadHandler.text);
        config.InnerXml = request.downloadHandler.text;
        appsConfig = config;
        request.Dispose();
        Debug.Log("---------GetAppsConfig3---------");
    }

    /// <summary>
    /// Returns null until the config has loaded. Every &lt;app&gt; element anywhere in the document
    /// must have name, icon, package and url children. Without one, the indexer yields null and
    /// reading InnerText throws. Two app elements, for example, give an array of two.
    /// </summary>
    public static Extend_App[] GetApps()
    {
        Debug.Log("---------GetApps1---------");

        if (appsConfig == null)
            return null;
        XmlNodeList apps = appsConfig.GetElementsByTagName("app");
        Extend_App[] result = new Extend_App[apps.Count];

        for (int i = 0; i < apps.Count; i++)
        {
            result[i] = new Extend_App();
            result[i].name = apps[i]["name"].InnerText;
            result[i].icon = apps[i]["icon"].InnerText;
            result[i].packageName = apps[i]["package"].InnerText;
            result[i].url = apps[i]["url"].InnerText;
        }
        Debug.Log("---------GetApps2---------");

        return result;
    }
}

/*
 * Bridges the game and a platform SDK layer through events. Game-side calls such as PayItem,
 * Share, ShowMarket, DownloadFullGame and _UnpackFiles raise events that platform code subscribes
 * to, and the platform calls back into OnPayItem and ShowProvider. Each event is invoked directly,
 * so a handler must be subscribed before the matching method is called. A single instance is
 * created lazily by GetInstance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class MicrosoftSDKController
{
    private const string ShareItemPath = "Prefabs/Items/ShareItem";
    private const string PingjiaItemPath = "Prefabs/Items/PingjiaItem";

    public const string aliPayName = "Alipay";
    public const string payPalName = "PayPal";
    public event Action<string, string> ToPayItem;
    public event Action<bool> UseAssetEvent;
    public event Action<byte[], string> ToShare;
    public event Action<string> ToShowMarket;
    public event Action<string> ToDownloadFullGame;
    public event Action<byte[], byte[]> UnpackFiles;
    public event Action<string> PayByProvider;

    private static MicrosoftSDKController instance;
    public static MicrosoftSDKController GetInstance()
    {
        if (instance == null)
        {
            instance = new MicrosoftSDKController();
        }
        return instance;
    }

    /// <summary>
    /// PayItem indexes this array, so valid indexes are 0 to 2; OnPayItem searches it to recognise
    /// a purchased id.
    /// </summary>
    private static string[] itemIdList = new string[] { "testgem1", "testgem2", "Y10000706" };

    public void PayItem(int index, string tag)
    {
        string id = itemIdList[index];
        ToPayItem(id, tag);
    }

    /// <summary>
    /// Only a result exactly equal to "sucess", with an id found in itemIdList, takes the success
    /// path, which does nothing here. An unknown id or any other result shows tip 41025, clears
    /// GameManager.IsChongZhi and ends loading 20.
    /// </summary>
    public void OnPayItem(string id, string result, int count)
    {
        if (result.Equals("sucess"))
        {
            int index = -1;
            for (int i = 0; i < itemIdList.Length; i++)
            {
                if (id.Equals(itemIdList[i]))
                {
                    index = i;
                    break;
                }
            }
            if (index != -1)
            {
            }
            else
            {
                TipManager.GetInstance().ShowTip(41025);
                GameManager.IsChongZhi = false;
                LoadingControl.GetInstance().EndLoading(20);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(41025);
            GameManager.IsChongZhi = false;
            LoadingControl.GetInstance().EndLoading(20);
        }
    }

    public void UseAsset()
    {
        UseAssetEvent(true);
    }
    /// <summary>
    /// Coroutine: picks a random file name from 0 to 9999 and a folder per platform, retries names
    /// until no such file exists, then captures. It polls each frame until the file appears, loads
    /// it with WWW, and raises ToShare with the bytes and the text of tip 42000.
    /// </summary>
    public IEnumerator Share()
    {
        int r = UnityEngine.Random.Range(0, 10000);
        string imageName = "screencapture" + r + ".png";
        string imagePath = string.Empty;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            imagePath = Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WP8Player)
        {
            imagePath = Application.dataPath;
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            imagePath = Application.dataPath;
            // In the editor dataPath ends in /Assets, so removing it gives the project folder.
            imagePath = imagePath.Replace("/Assets", "");
        }
        while ((System.IO.File.Exists(imagePath + "/" + imageName)))
        {
            r = UnityEngine.Random.Range(0, 10000);
            imageName = "screencapture" + r + ".png";
        }
        // The screenshot is written after the current frame ends, which is why the loop below
        // waits for the file.
        Application.CaptureScreenshot(imageName);
        while (!System.IO.File.Exists(imagePath + "/" + imageName))
        {
            // A plain yielded value only resumes the coroutine on the next frame; 10 is not a
            // delay.
            yield return 10;
        }
        WWW www = new WWW("file://" + imagePath + "/" + imageName);
        yield return www;
        byte[] imagebytes = www.bytes;
        string str = TipPool.GetTipInfo(42000).description;
        ToShare(imagebytes, str);
    }

    public string GameID = "YOUR_GAME_ID";
	public void ShowMarket()
	{
		// Loading is ended before the event is raised, so the loading screen closes even while the
		// market view is open.
		LoadingControl.GetInstance().EndLoading(0);
        ToShowMarket(GameID);
	}

    public List<Texture2D> imageList = new List<Texture2D>();
    public void ShowShare()
    {
        // The check ensures that only one ShareItem exists at a time.
        if (ShareItem.instance == null)
        {
            NGUITools.AddChild(TipManager.GetInstance().panelObj, ResManager.LoadExist(ShareItemPath) as GameObject);
        }
    }

    /// <summary>
    /// Does the same as ShowShare after a 1.5 second wait; the instance check happens after the
    /// wait.
    /// </summary>
    private IEnumerator ShowShareIEnumerator()
    {
        yield return new WaitForSeconds(1.5f);
        if (ShareItem.instance == null)
        {
            NGUITools.AddChild(TipManager.GetInstance().panelObj, ResManager.LoadExist(ShareItemPath) as GameObject);
        }
    }
	
	public void ShowPingjia()
	{
	}

    public void DownloadFullGame(string gameUrl)
    {
        ToDownloadFullGame(gameUrl);
    }

    /// <summary>
    /// Allocates a 10240-byte buffer (1024 * 10) for the UnpackFiles handler to fill, and returns
    /// that buffer at its fixed size whatever the handler wrote.
    /// </summary>
    public byte[] _UnpackFiles(byte[] SourceByte)
    {
        byte[] cb = new byte[1024*10];
        UnpackFiles(SourceByte,cb);
        return cb;
    }

    /// <summary>
    /// Forwards the id list to the recharge panel or the activity panel, whichever is current; if
    /// neither is current, nothing happens.
    /// </summary>
    public void ShowProvider(List<string> idList)
    {
        ChongZhiPanel chongZhiPanel = (ChongZhiPanel)PanelManager.GetInstance().GetPanel(Config.ChongZhiPanel);
        ActivityPanel activityPanel = (ActivityPanel)PanelManager.GetInstance().GetPanel(Config.ActivityPanel);
        if (chongZhiPanel != null && PanelManager.GetInstance().GetCurrentPanel() is ChongZhiPanel)
        {
            chongZhiPanel.ShowProvider(idList ); 

        }
        else if (activityPanel != null && PanelManager.GetInstance().GetCurrentPanel() is ActivityPanel)
        {
            activityPanel.ShowProvider(idList);
        }
    }

    /// <summary>
    /// Each of these raises PayByProvider with one of the provider name constants.
    /// </summary>
    public void ToAliPayProvider()
    {
        PayByProvider(aliPayName);
    }

    public void ToPayPalProvider()
    {
        PayByProvider(payPalName);
    }

}

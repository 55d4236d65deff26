/*
 * Downloads an announcement as JSON from noticeUrl and maps it onto AnnouncementJsonClass with
 * LitJson. Each notice is copied into the static AnnoucementContent fields and shown in three Text
 * fields. Start clears the texts and begins the GetNoticeJsonMsg coroutine, and the type set
 * through SetAnnouncementType picks the normal or the update text. ShowAnnouncement and
 * CloseAnnouncement switch the panel on and off and set the shared tag_hasAnounce flag to match.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shape of the downloaded JSON; LitJson fills notice and activity from keys with the same names.
/// </summary>
public class AnnouncementJsonClass
{
    public List<Notice> notice { get; set; }
    public List<Festival> activity { get; set; }
}

public class Notice
{
    public string title { get; set; }
    public string content { get; set; }
    public string titleUpdate { get; set; }
    public string updateContent { get; set; }
    public string date { get; set; }
}

public class Festival
{
    public string title { get; set; }
    public string content { get; set; }
    public string date { get; set; }
}

public class AnnouncementManager : MonoBehaviour
{
    public static string Net_version = "0.0.0";

    public Text txNoticeTitle;
    public Text txNoticeContent;
    public Text txNoteceDate;

    public GameObject appstoreUpdate;

    // 公告地址
    public string noticeUrl = "http://203.0.113.10:3355/notice";

    /// <summary>
    /// Read only when the response arrives, so it must be set before that; EnterGame calls
    /// SetAnnouncementType before ShowAnnouncement.
    /// </summary>
    int type = 0;// 0. 普通公告 1.弹窗更新公告

    AnnouncementJsonClass af;

    void Start()
    {
        af = new AnnouncementJsonClass();
        DownloadAnnoucement();
    }

    void Update()
    {

    }

    public void DownloadAnnoucement()
    {
        SetContent();
        StartCoroutine("GetNoticeJsonMsg");
    }

    void SetContent()
    {
        txNoticeTitle.text = string.Empty;
        txNoticeContent.text = string.Empty;
        txNoteceDate.text = string.Empty;
    }

    IEnumerator GetNoticeJsonMsg()
    {
        WWW w = new WWW(noticeUrl);
        yield return w;
        // A null notice list or any decode or parse error lands in the empty catch, so the panel
        // keeps whatever text was set before the failure.
        try
        {
            // Skips the first three bytes of the response before UTF-8 decoding; a response
            // shorter than three bytes gives a negative count, which throws into the catch.
            string jsonText = Encoding.UTF8.GetString(w.bytes, 3, w.bytes.Length - 3);
            af = JsonMapper.ToObject<AnnouncementJsonClass>(jsonText);
            if (af.notice.Count > 0)
            {
                // Every notice overwrites the same static fields and Text values, so with several
                // notices the last one stays shown; an empty list leaves the texts cleared.
                foreach (var item in af.notice)
                {
                    AnnoucementContent.strNoticetitle = item.title;
                    AnnoucementContent.strNoticeContent = item.content;
                    AnnoucementContent.strNoticeDate = item.date;
                    AnnoucementContent.strNoticetitleUpdate = item.titleUpdate;
                    AnnoucementContent.strNoticeUpdateContent = item.updateContent;
                    // Type 1 shows the update title and content and hides appstoreUpdate; any
                    // other type shows the normal title and content; both show the date.
                    if (type == 1)
                    {
                            txNoticeTitle.text = AnnoucementContent.strNoticetitleUpdate;
                            txNoticeContent.text = AnnoucementContent.strNoticeUpdateContent;
                            txNoteceDate.text = AnnoucementContent.strNoticeDate;
                            appstoreUpdate.SetActive(false);
                    }
                    else {
                        txNoticeTitle.text = AnnoucementContent.strNoticetitle;
                        txNoticeContent.text = AnnoucementContent.strNoticeContent;
                        txNoteceDate.text = AnnoucementContent.strNoticeDate;
                    }
                }
            }
        }
        catch (System.Exception)
        {

        }


    }

    public void CloseAnnouncement()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        // Clears the flag that ShowAnnouncement sets, then hides the panel.
        GameDataController.tag_hasAnounce = false;
        this.gameObject.SetActive(false);
    }

    public void SetAnnouncementType(int typeInt = 0)
    {
        type = typeInt;
    }

    public void ShowAnnouncement()
    {   
        appstoreUpdate.SetActive(false);
        GameSoundController._instance.PlayOnClickButtonSound();
        GameDataController.tag_hasAnounce = true;
        this.gameObject.SetActive(true);
    }

    public void OnClickIOSUpdate()
    {
        Application.OpenURL("https://itunes.apple.com/cn/app/idYOUR_APP_ID");
    }
}
/// <summary>
/// Static copy of the last notice read by GetNoticeJsonMsg; every field is empty until a download
/// succeeds.
/// </summary>
public class AnnoucementContent
{
    public static string strNoticetitle = string.Empty;
    public static string strNoticeContent = string.Empty;
    public static string strNoticetitleUpdate = string.Empty;
    public static string strNoticeUpdateContent = string.Empty;
    public static string strNoticeDate = string.Empty;
}

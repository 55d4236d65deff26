/*
 * Runs a timed loading bar and, once EnterGame is called, completes it, shows the game UI, decides
 * whether to open the announcement, starts the idle system and removes itself. The bar climbs 1%
 * every 0.02 s and halts at 99% or when EnterGame has run, so it reaches 100 only through
 * EnterGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameLoadingController : MonoBehaviour {
    public Slider m_slider;
    public Text m_slider_Text;
    int progress_count;

    bool isLoadingSuccess;
    public GameObject game_UI;

    public AnnouncementManager m_AnnouncementManager;

    void Start () {
                // Keeps the screen from dimming while the game runs.
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
        progress_count = 0;

        StartCoroutine(LoadingGame());
    }

    // Update is called once per frame
    void Update () {
		
	}

    IEnumerator LoadingGame()
    {
        yield return null;

        while (true)
        {
            // Stops at 99: a full run takes at least 99 × 0.02 ≈ 2 s.
            if (progress_count < 99 && !isLoadingSuccess)
            {
                progress_count++;
                m_slider.value = progress_count;
                m_slider_Text.text = progress_count + "%";
                yield return new WaitForSeconds(0.02f);
            }
            else
            {
                break;
            }
        }
    }

    public void EnterGame()
    {
        isLoadingSuccess = true;
        progress_count = 100;
        m_slider_Text.text = progress_count + "%";
        m_slider.value = progress_count;
        game_UI.transform.localScale = new Vector3(1f,1f,1f);
        // A true CheckVersion result opens the update-style announcement (type 1) at once.
        if (PublicTools.CheckVersion(Application.version))
        {
            m_AnnouncementManager.SetAnnouncementType(1);
            m_AnnouncementManager.ShowAnnouncement();
        }
        else
        {
            m_AnnouncementManager.SetAnnouncementType(0);
            //读取版本号 判断是否相
            LocalSelfJsonData infosv = PlayerPrfsTools.PlayData;
            // Opens the normal announcement only when the server version is known (not the default
            // "0.0.0") and differs from the saved one; saving it afterwards limits this to once
            // per version.
            if(infosv.gameVersion != AnnouncementManager.Net_version && AnnouncementManager.Net_version != "0.0.0")
            {
                m_AnnouncementManager.ShowAnnouncement();
                infosv.gameVersion = AnnouncementManager.Net_version;
                PlayerPrfsTools.Instance.SaveUserData(infosv);
            }
          
            
        }



        //进入游戏时启动挂机系统
        GameDataController.tag_enterGame = true;
        GameDataController.tag_onMain = true;
        GameDataController._instance.m_OnHookController.Init();
        // Destroying this object also stops the LoadingGame coroutine.
        Destroy(this.gameObject);
    }
}

/*
 * Drives the start screen, loading bar, notice popup and small UI helpers through a Play session.
 * The session runs scripted commands such as "wait 1.5" or "Type.Method" and returns the logged
 * output lines (sounds, animations, text changes). Play.Get<T>() and Play.Obj(name) reach
 * components and objects in the running scene. play.Restart() begins a new launch, so saved state
 * such as PlayerPrefs can be checked across launches. The static AnnouncementManager.Net_version
 * is restored in a finally block because a static field outlives each session.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class StartScreenTests
{
    [Fact]
    public void FirstLaunchTypesTheIntroOutAndTheNextLaunchSkipsIt()
    {
        // Each test owns one Play inside a using block, so the session is disposed even when an
        // assertion throws.
        using (Play play = new Play())
        {
            // After 1.5 seconds the intro is only partly typed: some text is shown, but IsEnd() is
            // still false.
            List<string> output = play.Do("GameStrartController.test", "wait 1.5");
            string typed = Play.Get<TextController>().m_Text.text;
            Assert.True(typed.Length > 0 && !Play.Get<TextController>().IsEnd());
            // Ten more seconds let the typing finish. The output then holds the typing sound and
            // the hide animation of the intro panel, the start screen is inactive, and the
            // first-launch flag IsFirst_Record is saved as 1.
            output.AddRange(play.Do("wait 10"));
            Assert.Contains("sound: GameSoundController.textShow_Sound", output);
            Assert.Contains("animation: GameStrartController.introduce_UI isHide = True", output);
            Assert.False(Play.Obj("StartScreen").activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("IsFirst_Record"));

            // After Restart the saved flag takes effect. The intro panel is already inactive, the
            // start screen goes within 1.1 seconds, and the typing sound never plays.
            play.Restart();
            Assert.False(Play.Obj("GameStrartController.introduce_UI").activeSelf);
            output = play.Do("GameStrartController.test", "wait 1.1");
            Assert.False(Play.Obj("StartScreen").activeSelf);
            Assert.DoesNotContain("sound: GameSoundController.textShow_Sound", output);
        }
    }
}

public class LoadingTests
{
    [Fact]
    public void TheBarClimbsTo99AndEnteringShowsTheGame()
    {
        using (Play play = new Play())
        {
            play.Do("wait 1");
            Slider bar = Play.Get<GameLoadingController>().m_slider;
            // One second in, the bar is partway, somewhere in 10..98.
            Assert.InRange(bar.value, 10f, 98f);
            play.Do("wait 5");
            // By six seconds it has stopped at 99; only EnterGame moves it to 100.
            Assert.Equal(99f, bar.value);
            List<string> output = play.Do("GameLoadingController.EnterGame");
            Assert.Equal(100f, bar.value);
            // Entering shows Game at full scale, removes the loading object so that Obj returns
            // null, and labels the notice button.
            Assert.Equal(Vector3.one, Play.Obj("Game").transform.localScale);
            Assert.Null(Play.Obj("GameLoadingController"));
            Assert.Contains("Game.btnNotice.label: 公告", output);
        }
    }

    [Fact]
    public void EnteringChoosesTheNoticeByTheNetworkVersion()
    {
        string saved = AnnouncementManager.Net_version;
        try
        {
            using (Play play = new Play())
            {
                // No network version known: nothing pops up.
                AnnouncementManager.Net_version = "0.0.0";
                // Each case sets the version before EnterGame and waits half a second for the
                // popup. Restart between cases makes the app start over with the new value.
                play.Do("GameLoadingController.EnterGame", "wait 0.5");
                Assert.False(Play.Obj("AnnouncementManager").activeSelf);

                // A newer network version: the update notice (type 1).
                AnnouncementManager.Net_version = "9.0.0";
                play.Restart();
                play.Do("GameLoadingController.EnterGame", "wait 0.5");
                Assert.True(Play.Obj("AnnouncementManager").activeSelf);
                Assert.Equal("新版本", Play.Get<AnnouncementManager>().txNoticeTitle.text);
                Assert.Equal("请更新", Play.Get<AnnouncementManager>().txNoticeContent.text);

                // The same version as the app, not yet seen: the normal notice once (type 0).
                AnnouncementManager.Net_version = "1.0.0";
                play.Restart();
                play.Do("GameLoadingController.EnterGame", "wait 0.5");
                Assert.Equal("开服公告", Play.Get<AnnouncementManager>().txNoticeTitle.text);
                // Seeing the normal notice stores the app version in
                // PlayerPrfsTools.PlayData.gameVersion, which is why the same version shows
                // nothing after the next Restart.
                Assert.Equal("1.0.0", PlayerPrfsTools.PlayData.gameVersion);
                play.Restart();
                play.Do("GameLoadingController.EnterGame", "wait 0.5");
                Assert.False(Play.Obj("AnnouncementManager").activeSelf);
            }
        }
        finally
        {
            AnnouncementManager.Net_version = saved;
        }
    }
}

public class AnnouncementTests
{
    [Fact]
    public void ShowsTheLastNoticeWithSoundsAndOpensTheStore()
    {
        using (Play play = new Play())
        {
            // ShowAnnouncement after entering plays the click sound and writes the notice's title,
            // content and date into the three text fields.
            List<string> output = play.Do("GameLoadingController.EnterGame", "AnnouncementManager.ShowAnnouncement", "wait 0.2");
            Assert.Contains("sound: GameSoundController.click_Sound", output);
            Assert.Contains("AnnouncementManager.txNoticeTitle: 开服公告", output);
            Assert.Contains("AnnouncementManager.txNoticeContent: 欢迎", output);
            Assert.Contains("AnnouncementManager.txNoteceDate: 2026-12-01", output);
            // The iOS update button logs the store address it opens. Closing plays its own sound
            // and deactivates the popup.
            Assert.Contains("url: https://itunes.apple.com/cn/app/idYOUR_APP_ID", play.Do("AnnouncementManager.OnClickIOSUpdate"));
            Assert.Contains("sound: GameSoundController.click_Close_Sound", play.Do("AnnouncementManager.CloseAnnouncement"));
            Assert.False(Play.Obj("AnnouncementManager").activeSelf);
        }
    }

    /// <summary>
    /// Two failures lead to the same result: a server that answers with text that is not JSON, and
    /// a server that is down while holding Play.Notice.
    /// </summary>
    [Theory]
    [InlineData(true, "{ this is no json")]
    [InlineData(false, Play.Notice)]
    public void ABadNoticeOrNoServerLeavesTheTextsEmpty(bool serverUp, string notice)
    {
        using (Play play = new Play(notice, serverUp))
        {
            List<string> output = play.Do("GameLoadingController.EnterGame", "AnnouncementManager.ShowAnnouncement", "wait 0.5");
            Assert.Equal(string.Empty, Play.Get<AnnouncementManager>().txNoticeTitle.text);
            Assert.Equal(string.Empty, Play.Get<AnnouncementManager>().txNoticeContent.text);
            // Neither case may log a line starting with "error"; the texts just stay empty.
            Assert.DoesNotContain(output, line => line.StartsWith("error"));
        }
    }
}

public class ScreenPartsTests
{
    [Fact]
    public void PagesShowAndHideByScale()
    {
        using (Play play = new Play())
        {
            // Pages are switched by scale, not by SetActive. The shown page gets scale one, while
            // the others keep y at 0 and stay active.
            play.Do("GameLoadingController.EnterGame", "ObjectShowORHide.ShowObj Game.pageCompany");
            Assert.Equal(new Vector3(1f, 1f, 1f), Play.Obj("Game.pageCompany").transform.localScale);
            Assert.Equal(new Vector3(1f, 0f, 1f), Play.Obj("Game.pageGoods").transform.localScale);
            Assert.True(Play.Obj("Game.pageGoods").activeSelf);
        }
    }

    [Fact]
    public void ThePercentLabelStaysRightOfTheBar()
    {
        using (Play play = new Play())
        {
            RectTransform bar = Play.Get<GameLoadingController>().m_slider.GetComponent<RectTransform>();
            bar.localPosition = new Vector3(-40f, 120f, 0f);
            play.Do("wait 0.1");
            Vector3 label = Play.Get<MatchPos>().transform.position;
            // The bar is moved to local (-40, 120), and one 0.1 second wait lets MatchPos follow.
            // The label's world x must equal the bar's world x plus 350 (300 + 40 + 10), and its y
            // must equal the bar's y, to three decimals.
            Assert.Equal(bar.position.x + 300f + 40f + 10f, label.x, 3);
            Assert.Equal(bar.position.y, label.y, 3);
        }
    }

    [Fact]
    public void PressingTheStartButtonSwapsSpriteAndColourUntilReleased()
    {
        using (Play play = new Play())
        {
            OnBtnClickChange change = Play.Get<OnBtnClickChange>();
            // Pointer down swaps in SpriteClick and colorClick; pointer up restores SpriteNormal
            // and colorNormal.
            play.Do("OnBtnClickChange.OnPointerDown");
            Assert.Same(change.SpriteClick, change.img.sprite);
            Assert.Equal((Color)change.colorClick, change.btn_text.color);
            play.Do("OnBtnClickChange.OnPointerUp");
            Assert.Same(change.SpriteNormal, change.img.sprite);
            Assert.Equal((Color)change.colorNormal, change.btn_text.color);
        }
    }

    [Fact]
    public void CoinsFlyToTheTargetAndAreDestroyed()
    {
        using (Play play = new Play())
        {
            PointToPointAniCtrl ctrl = Play.Get<PointToPointAniCtrl>();
            // Two seconds after Move, all createCount coins exist as children of p1. 3.2 seconds
            // later every one has been destroyed.
            play.Do("PointToPointAniCtrl.Move", "wait 2");
            Assert.Equal(ctrl.createCount, ctrl.p1.childCount);
            play.Do("wait 3.2");
            Assert.Equal(0, ctrl.p1.childCount);
        }
    }

    [Fact]
    public void NumbersCountUpAndDownToTheTarget()
    {
        using (Play play = new Play())
        {
            Text text = Play.Obj("GameStrartController.btnStart.label").GetComponent<Text>();
            // The first call passes 500, 1, the label path and the ¥ prefix; the second also
            // passes 500, the value the label then shows. The first shown value is a twenty-fifth
            // of the gap: 500/25 = 20 here, and (500 − 100)/25 = 16 below, giving ¥484. After
            // three seconds the label rests on the target.
            play.Do("SetNumDynamically.SetNumByAdding 500 1 GameStrartController.btnStart.label ¥");
            Assert.Equal("¥20", text.text);
            play.Do("wait 3");
            Assert.Equal("¥500", text.text);
            play.Do("SetNumDynamically.SetNumByAdding 100 1 GameStrartController.btnStart.label ¥ 500");
            Assert.Equal("¥484", text.text);
            play.Do("wait 3");
            Assert.Equal("¥100", text.text);
        }
    }

    [Fact]
    public void EachSoundPlaysItsOwnSource()
    {
        using (Play play = new Play())
        {
            // Reflection calls every public parameterless GameSoundController method whose name
            // starts with Play, and each call must yield exactly one record of kind "sound".
            // Methods with parameters, such as PlayOnClickItemSound, are skipped and checked by
            // hand below.
            foreach (System.Reflection.MethodInfo m in typeof(GameSoundController).GetMethods())
            {
                if (!m.Name.StartsWith("Play") || m.GetParameters().Length > 0)
                {
                    continue;
                }
                m.Invoke(Play.Get<GameSoundController>(), null);
                List<UnityEngine.StandIn.Record> played = Engine.TakeRecords().FindAll(r => r.kind == "sound");
                Assert.Single(played);
            }
            // PlayOnClickItemSound picks the source by item: Jade plays item_Jade_Sound.
            Play.Get<GameSoundController>().PlayOnClickItemSound(ItemName.Jade);
            Assert.Equal("GameSoundController.item_Jade_Sound", Engine.TakeRecords()[0].text);
        }
    }
}

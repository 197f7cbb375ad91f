/*
 * Drives the whole game end to end through a Game harness that starts the host, takes scripted
 * player commands (tap, pick, drag, swipe, key, type, wait), and keeps everything the game prints
 * in Output. Tests read scene state by object name through Shown, Find and All, and player state
 * through the static Player.main. Each test opens its own Game in a using block so it is disposed
 * when the test ends. Restart hands back a new Game over the same saved data, which is how
 * persistence is checked. Static test switches on TJIap, TJAds and PushIconPanel are set and reset
 * inside a test so later tests start from defaults.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game offers, driven as a player drives the host.</summary>
public class GameplayTests
{
    /// <summary>
    /// True only when the object's Image has a sprite assigned, so a thumbnail counts as loaded
    /// only if its picture actually arrived, not merely because its slot exists.
    /// </summary>
    static bool HasSprite(GameObject go)
    {
        return go.GetComponent<Image>().sprite != null;
    }

    [Fact]
    public void Start_OpensGalleryTwoPicturesARowWithGuideAndRestore()
    {
        using (Game game = new Game())
        {
            Assert.True(game.Shown("MainPanel(Clone)"));
            // The guide panel opens on first launch; the Restart check at the end shows it is not
            // opened again on the next start.
            Assert.True(game.Shown("GuidePanel(Clone)"));
            // A billing restore runs at startup and, with nothing bought, reports zero purchases.
            Assert.Contains("billing: restore, 0 found", game.Output);
            Assert.True(HasSprite(game.Find("TargetImage0")) && HasSprite(game.Find("TargetImage1")));
            Assert.False(game.Restart().Shown("GuidePanel(Clone)"));
        }
    }

    [Fact]
    public void Filter_ShowsUnlockedOrLockedPictures()
    {
        using (Game game = new Game())
        {
            // Filter 1 leaves four pictures across the two columns and none of them carries a lock
            // Mark.
            game.Do("tap CloseGuideBtn", "pick Classify 1");
            Assert.Equal(4, game.All("TargetImage0").Count + game.All("TargetImage1").Count);
            Assert.Empty(game.All("Mark"));
            game.Do("pick Classify 2");
            // Under filter 2 every picture slot shows exactly one Mark, so the Mark count equals
            // the number of ImageRoot0 and ImageRoot1 slots.
            Assert.Equal(game.All("ImageRoot0").Count + game.All("ImageRoot1").Count, game.All("Mark").Count);
        }
    }

    [Fact]
    public void Scroll_RecyclesRowsBothWays()
    {
        using (Game game = new Game())
        {
            Transform content = game.Find("LoopScroll").FindChild("content").transform;
            // Counts only active children of the content, because the list parks recycled rows as
            // inactive objects instead of destroying them.
            Func<int> rows = () =>
            {
                int n = 0;
                for (int i = 0; i < content.childCount; i++)
                    n += content.GetChild(i).gameObject.activeSelf ? 1 : 0;
                return n;
            };
            game.Do("tap CloseGuideBtn", "drag LoopScroll 1000");
            // A drag of 1000 reaches row index 11, yet only four or five row objects stay active,
            // which shows rows are reused rather than created per index.
            Assert.Contains("SetInfoindex:11", game.Output);
            Assert.InRange(rows(), 4, 5);
            // Output only grows, so remembering its length lets the next check look solely at
            // lines logged after the backward drag.
            int before = game.Output.Length;
            game.Do("drag LoopScroll -2000");
            Assert.Contains("SetInfoindex:0", game.Output.Substring(before));
            Assert.InRange(rows(), 4, 5);

            // The same list laid sideways.
            GameObject list = new GameObject("Sideways");
            // Builds a horizontal list by hand: list holds view (the 300 wide viewport) and view
            // holds cells (the content).
            GameObject view = new GameObject("view");
            GameObject cells = new GameObject("cells");
            view.transform.SetParent(list.transform);
            cells.transform.SetParent(view.transform);
            ((RectTransform)view.transform).sizeDelta = new Vector2(300, 100);
            // The component is added while the object is inactive, so its Awake and OnEnable wait
            // for SetActive(true), by which time content and viewport are already set.
            list.SetActive(false);
            LoopHorizontalScrollRect sideways = list.AddComponent<LoopHorizontalScrollRect>();
            sideways.content = (RectTransform)cells.transform;
            sideways.viewport = (RectTransform)view.transform;
            list.SetActive(true);
            int shown = 0, given = 0;
            // Ten items; the first callback records the highest index filled, the second counts
            // how often it fires, and the last builds a 100 by 100 cell.
            LoopScrollManager.Start(sideways, 10, (item, index) => shown = Math.Max(shown, index), (item, index) => given++, () =>
            {
                GameObject cell = new GameObject("cell");
                ((RectTransform)cell.transform).sizeDelta = new Vector2(100, 100);
                return cell;
            });
            Host.Run(2);
            // A 300 wide viewport with 100 wide cells shows indices 0 to 2, so the highest index
            // filled is 2.
            Assert.Equal(2, shown);
            UnityEngine.EventSystems.PointerEventData drag = new UnityEngine.EventSystems.PointerEventData();
            // Dragging 250 to the left moves the visible span to 250 to 550, which brings cells 3
            // to 5 in, so the highest index becomes 5, while cells 0 and 1 (0 to 200) leave
            // entirely, so the second callback fires twice.
            drag.delta = new Vector2(-250, 0);
            sideways.OnDrag(drag);
            Host.Run(2);
            Assert.Equal(5, shown);
            Assert.Equal(2, given);
        }
    }

    [Fact]
    public void Paint_SavesProgressFinishesAndReturns()
    {
        using (Game game = new Game())
        {
            // One stroke at 30,30 is enough to write a save file named after the picture and add
            // it to ownedImage, but it does not finish the picture.
            game.Do("tap CloseGuideBtn", "tap ImageRoot0", "tap Picture 30 30");
            Assert.True(File.Exists(Path.Combine(game.Data, "1000010004")));
            Assert.Contains("1000010004", Player.main.ownedImage);
            Assert.DoesNotContain("1000010004", Player.main.correntImage);
            // Finishing every region is what moves the picture into correntImage.
            game.PaintAll();
            Assert.Contains("1000010004", Player.main.correntImage);
            game.Do("tap QuitBtn");
            Assert.False(game.Shown("GamePanel(Clone)"));
            Assert.True(game.Shown("LoopScroll"));
            // After quitting, the gallery is back and its first thumbnail is loaded again.
            Assert.True(HasSprite(game.Find("TargetImage0")));
        }
    }

    [Fact]
    public void Works_FinishBadgeOpenAndDelete()
    {
        using (Game game = new Game())
        {
            // Do and PaintAll return the Game, so a whole session can be chained; Escape leaves
            // the finished picture and OwnedImageBtn opens the works list.
            game.Do("tap CloseGuideBtn", "tap ImageRoot0").PaintAll().Do("key Escape", "tap OwnedImageBtn");
            GameObject work = game.Find("LoopScroll2").FindChild("ImageRoot0");
            Assert.True(work.FindChild("Finish").activeSelf);
            // "#" plus an instance id taps one particular object when several objects share a
            // name.
            game.Do("tap #" + work.GetInstanceID());
            Assert.Contains("ads: interstitial shown", game.Output);
            // Cancelling the delete dialog keeps the work; only OKBtn removes it from ownedImage,
            // deletes its save file and hides its slot.
            game.Do("key Escape", "tap Delete", "tap CancelBtn");
            Assert.Contains("1000010004", Player.main.ownedImage);
            game.Do("tap Delete", "tap OKBtn");
            Assert.Empty(Player.main.ownedImage);
            Assert.False(File.Exists(Path.Combine(game.Data, "1000010004")));
            Assert.False(game.Find("LoopScroll2").FindChild("ImageRoot0").activeSelf);
            // Painting the same picture again after deleting it starts from scratch, so one stroke
            // leaves the Finish badge off.
            game.Do("tap TotleImageBtn", "tap ImageRoot0", "tap Picture 30 30", "key Escape", "tap OwnedImageBtn");
            Assert.False(game.Find("LoopScroll2").FindChild("ImageRoot0").FindChild("Finish").activeSelf);
        }
    }

    [Fact]
    public void SwitchLists_ByTabsAndSwipes()
    {
        using (Game game = new Game())
        {
            game.Do("tap CloseGuideBtn");
            // Mid marks the centre position; whichever list is current is moved to its x, compared
            // to three decimal places.
            Vector3 mid = game.Find("Mid").transform.position;
            game.Do("tap OwnedImageBtn");
            Assert.Equal(mid.x, game.Find("LoopScroll2").transform.position.x, 3);
            // A positive swipe brings the gallery to the centre and a negative one brings the
            // works list back.
            game.Do("swipe 600");
            Assert.Equal(mid.x, game.Find("LoopScroll").transform.position.x, 3);
            game.Do("swipe -600");
            Assert.Equal(mid.x, game.Find("LoopScroll2").transform.position.x, 3);
            game.Do("tap TotleImageBtn");
            Assert.Equal(mid.x, game.Find("LoopScroll").transform.position.x, 3);
        }
    }

    [Fact]
    public void Membership_UnpaidChangesNothingPaidOpensEverything()
    {
        using (Game game = new Game())
        {
            // With the purchase answer left at its unpaid default, buying the week card only shows
            // a failure toast and Mark stays false.
            game.Do("tap CloseGuideBtn", "tap Mark", "tap WeekCard");
            Assert.Contains("toast: 购买失败", game.Output);
            Assert.False(Player.main.Mark);
            game.Do("key Escape");
            Assert.False(game.Shown("MarkPanel(Clone)"));
            game.Do("tap Mark", "tap CloseMarkBtn");
            Assert.False(game.Shown("MarkPanel(Clone)"));

            // Makes purchases answer as paid; the finally block restores unpaid even if the taps
            // throw, so other tests are unaffected.
            TJIap.AnswerPaidForTest(true);
            try
            {
                game.Do("tap Mark", "tap YearCard");
            }
            finally
            {
                TJIap.AnswerPaidForTest(false);
            }
            Assert.Contains("toast: 年卡购买成功", game.Output);
            Assert.True(Player.main.Mark);
            // Membership survives a restart: lock Marks are gone and the Time label shows the
            // days-remaining text.
            Game next = game.Restart();
            Assert.Empty(next.All("Mark"));
            Assert.Contains("天剩余", next.Find("Time").GetComponent<Text>().text);
            next.Dispose();
        }
    }

    [Fact]
    public void RewardedUnlock_PreviewThenAdOrNoAd()
    {
        using (Game game = new Game())
        {
            // Free opens a preview whose image already holds the picture's sprite.
            game.Do("tap CloseGuideBtn", "tap Free");
            Assert.True(HasSprite(game.Find("FreegetImage")));
            game.Do("key Escape");
            Assert.False(game.Shown("FreegetPanel"));
            game.Do("tap Free");
            // Only the next ad request fails, so the first FreeGetBtn tap shows the no-ad toast
            // and keeps the picture locked, while the second unlocks it, opens it for painting and
            // closes the preview.
            TJAds.NoAdNextForTest();
            game.Do("tap FreeGetBtn");
            Assert.Contains("toast: 暂无广告，过会儿再试吧", game.Output);
            Assert.DoesNotContain("1000010001", Player.main.unlockImage);
            game.Do("tap FreeGetBtn");
            Assert.Contains("1000010001", Player.main.unlockImage);
            Assert.True(game.Shown("GamePanel(Clone)"));
            Assert.False(game.Shown("FreegetPanel"));
        }
    }

    [Fact]
    public void RecommendationSlot_RefreshesToAnotherTypeAndUnlocksByAd()
    {
        using (Game game = new Game())
        {
            // showImgID is private, so reflection reads the picture currently in the
            // recommendation slot.
            FieldInfo shown = typeof(MainPanel).GetField("showImgID", BindingFlags.NonPublic | BindingFlags.Instance);
            MainPanel main = UIManager.GetPanelScript<MainPanel>();
            ImageInfo first = (ImageInfo)shown.GetValue(main);
            Assert.Contains(first.Name, Player.main.NeedWatchAdunlockImage);
            game.Do("tap CloseGuideBtn", "tap ShowImgRefresh");
            ImageInfo second = (ImageInfo)shown.GetValue(main);
            // Refreshing always swaps in a picture of a different Type.
            Assert.NotEqual(first.Type, second.Type);
            // Watching the ad for the slot unlocks that picture and opens it for painting, as the
            // log line shows.
            game.Do("tap ShowImgMovie");
            Assert.Contains(second.Name, Player.main.unlockImage);
            Assert.Contains("开始涂色:" + second.Name, game.Output);
        }
    }

    [Fact]
    public void Recommend_SortsGalleryAroundThePicture()
    {
        using (Game game = new Game())
        {
            // Taps the second Recommend object; the gallery table is reordered around its picture,
            // which now comes first, while the total stays 31, so nothing is dropped.
            game.Do("tap CloseGuideBtn", "tap #" + game.All("Recommend")[1].GetInstanceID());
            ImageInfoData data = TemplateManager.GetTemplateData<ImageInfoData>();
            Assert.Equal("1000010005", data.infos[0].Name);
            Assert.Equal(31, data.infos.Count);
        }
    }

    [Fact]
    public void Review_UnlocksTheReviewPictures()
    {
        using (Game game = new Game())
        {
            game.Do("tap CloseGuideBtn", "tap Commit", "tap CommitOK");
            Assert.Contains("app: review page opened", game.Output);
            Assert.True(Commit.HasCommit);
            // Every picture locked behind a review is unlocked, and no slot under an ImageRoot
            // keeps its Commit badge.
            Assert.All(Player.main.NeedCommitunlockImage, (id) => Assert.Contains(id, Player.main.unlockImage));
            Assert.Empty(game.All("Commit").FindAll((go) => go.transform.parent.name.StartsWith("ImageRoot")));
        }
    }

    [Fact]
    public void SignIn_OnceADay()
    {
        using (Game game = new Game())
        {
            // The sign-in button stays hidden while the guide is open.
            Assert.False(game.Shown("SignBtn"));
            game.Do("tap CloseGuideBtn", "tap SignBtn");
            Assert.Equal("第1天签到", game.Find("SignTipText").GetComponent<Text>().text);
            game.Do("tap SignGetBtn");
            // The day-one reward unlocks its picture and opens it for painting straight away.
            Assert.Contains("开始涂色:1002060003Deer", game.Output);
            Assert.Contains("1002060003Deer", Player.main.unlockImage);
            // A second sign-in on the same day is refused with an error and the panel does not
            // open.
            game.Do("key Escape", "tap SignBtn");
            Assert.Contains("error: 非法签到", game.Output);
            Assert.False(game.Shown("SignPanel"));
        }
    }

    [Fact]
    public void GiftCodes_UnlockOnceAndRefuseTheRest()
    {
        using (Game game = new Game())
        {
            // A code one character short is rejected with a toast.
            game.Do("tap CloseGuideBtn", "tap GiftIcon", "type Input CSZX12345", "tap ExchangeBtn");
            Assert.Contains("toast: 输入兑换码错误", game.Output);
            int before = game.Output.Length;
            game.Do("type Input CSZX123456", "tap ExchangeBtn");
            Assert.Contains("toast: 海浪-枫叶解锁成功", game.Output);
            // A correct code refreshes the gallery from row 0 and unlocks its picture.
            Assert.Contains("SetInfoindex:0", game.Output.Substring(before));
            Assert.Contains("1005020004Castle", Player.main.unlockImage);
            // Pressing Exchange again with the same code is refused, because each code unlocks
            // only once.
            game.Do("tap ExchangeBtn");
            Assert.Contains("toast: 此兑换码已经解锁过", game.Output);
            game.Do("tap yhxy", "tap yszc", "tap CloseGiftBtn");
            Assert.Contains("app: user agreement page opened", game.Output);
            Assert.Contains("app: privacy policy page opened", game.Output);
            Assert.False(game.Shown("GiftPannel"));
        }
    }

    [Fact]
    public void Sound_SwitchStopsAndPlaysMusic()
    {
        using (Game game = new Game())
        {
            // Background music is a looping AudioSource that is already playing at startup.
            AudioSource music = SoundControl.Instance.GetComponent<AudioSource>();
            Assert.True(music.loop && music.isPlaying);
            game.Do("tap CloseGuideBtn");
            Assert.Contains("audio: click", game.Output);
            game.Do("tap SoundBtn");
            // Unity's == reports a destroyed component as null, so switching sound off removes the
            // AudioSource; switching it on again adds a new one, which is why it is fetched
            // afresh.
            Assert.True(music == null && game.Shown("MusicOffImg"));
            game.Do("tap SoundBtn");
            Assert.True(SoundControl.Instance.GetComponent<AudioSource>().isPlaying && game.Shown("MusicONImg"));
        }
    }

    [Fact]
    public void BackKey_ClosesInOrderThenQuits()
    {
        using (Game game = new Game())
        {
            // Escape closes the gift panel while the game panel opened after it stays up.
            game.Do("tap CloseGuideBtn", "tap GiftIcon", "tap ImageRoot0", "key Escape");
            Assert.False(game.Shown("GiftPannel"));
            Assert.True(game.Shown("GamePanel(Clone)"));
            game.Do("tap Picture 30 30", "key Escape", "tap Delete", "key Escape");
            Assert.False(game.Shown("MakeSurePanel"));
            game.Do("tap Mark", "key Escape");
            // With the membership panel open over the game panel, one Escape leaves neither of
            // them shown.
            Assert.False(game.Shown("GamePanel(Clone)") || game.Shown("MarkPanel(Clone)"));
            game.Do("tap Free", "key Escape", "tap SignBtn", "key Escape");
            Assert.False(game.Shown("FreegetPanel") || game.Shown("SignPanel"));
            game.Do("tap QuitBtn", "tap CancelQuitBtn");
            Assert.False(Engine.HasQuit || game.Shown("MakeSureQuitPanel"));
            // Pausing writes the save file back, which is why deleting it first makes the check
            // meaningful.
            File.Delete(Path.Combine(game.Data, "CSData.dat"));
            Engine.Pause(true);
            Assert.True(File.Exists(Path.Combine(game.Data, "CSData.dat")));
            // Escape on the bare gallery quits the game, and the second session quits through the
            // confirm dialog instead.
            game.Do("key Escape");
            Assert.True(Engine.HasQuit);
        }
        using (Game game = new Game())
        {
            game.Do("tap QuitBtn", "tap OKQuitBtn");
            Assert.True(Engine.HasQuit);
        }
    }

    [Fact]
    public void SaveAndLoad_SurviveARestart()
    {
        using (Game game = new Game())
        {
            // The second gift code unlocks a picture other than the one the CSZX code gives.
            game.Do("tap CloseGuideBtn", "tap ImageRoot0").PaintAll().Do("key Escape", "tap GiftIcon", "type Input BSZX123456", "tap ExchangeBtn");
            // The membership end time is set directly so the restart can show that it round-trips
            // exactly.
            Player.main.markTargetTime = new DateTime(2999, 1, 1);
            Game next = game.Restart();
            Assert.Equal(new[] { "1000010004" }, Player.main.ownedImage);
            Assert.Equal(new[] { "1000010004" }, Player.main.correntImage);
            Assert.Contains("1006030001CanadaL", Player.main.unlockImage);
            Assert.Equal(new DateTime(2999, 1, 1), Player.main.markTargetTime);
            Assert.True(HasSprite(next.Find("TargetImage0")));
            next.Dispose();
        }
    }

    [Fact]
    public void Tables_LoadedAndLookedUp()
    {
        using (Game game = new Game())
        {
            // The picture table can be looked up by ID, by the nested type and subtype index, by
            // predicate, or walked with Visit, which sees all 31 entries, as many as the gallery
            // holds.
            ImageInfoData data = TemplateManager.GetTemplateData<ImageInfoData>();
            Assert.True(data.HasTemplate("1006040006"));
            Assert.Equal("04", data.GetTemplate("1006040006").SubType);
            Assert.Equal(2, data.subTypeInfos["06"]["04"].Count);
            Assert.Equal(6, data.QueryAll((i) => i.Type == "06").Length);
            Assert.Equal("1000010004", data.Query((i) => i.Type == "00").Name);
            int count = 0;
            data.Visit((i) => count++);
            Assert.Equal(31, count);
            Assert.Equal("会员特权", LanguageManager.Get("MarkTitle"));
            // An entry serialized to XML and read back keeps its Type.
            string xml = PluginXmlUtil.Serializer(typeof(ImageInfo), data.GetTemplate("1006040006"));
            Assert.Equal("06", ((ImageInfo)PluginXmlUtil.Deserialize(typeof(ImageInfo), xml)).Type);
        }
    }

    [Fact]
    public void Languages_ViewsShowTheCurrentLanguage()
    {
        using (Game game = new Game())
        {
            // Language 0 is the default: the guide text, the guide sprite and its 64 by 32 size
            // all come from it.
            Assert.Equal("点击图片开始涂色\n左右滑动切换作品", game.Find("GuideTip").GetComponent<Text>().text);
            GameObject guide = game.Find("GuideImage");
            Assert.Equal("Language_Chinese", guide.GetComponent<Image>().overrideSprite.name);
            Assert.Equal(new Vector2(64, 32), ((RectTransform)guide.transform).sizeDelta);
            // Changing LanguageId changes nothing until every registered language item is
            // refreshed; the finally block puts 0 back for other tests.
            LanguageManager.LanguageId = 1;
            try
            {
                LanguageManager.languageItems.ForEach((item) => item.Refresh());
                Assert.Equal("Tap a picture to paint it\nSwipe to see your works", game.Find("GuideTip").GetComponent<Text>().text);
            }
            finally
            {
                LanguageManager.LanguageId = 0;
            }
        }
    }

    [Fact]
    public void PromotionPanels_ShowOnceASessionAndClose()
    {
        // HasShowPushAd is static, so it outlives a single Game; resetting it lets this test see
        // the push icon's first appearance.
        typeof(PushIconPanel).GetField("HasShowPushAd", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        using (Game game = new Game())
        {
            game.Do("tap CloseGuideBtn", "tap Insert_close");
            Assert.False(game.Shown("Insert_image"));
            game.Do("tap ChannelPromoBtn");
            Assert.True(game.Shown("ChannelPromoFatherObj"));
            game.Do("tap ChannelPromoClose");
            Assert.False(game.Shown("ChannelPromoFatherObj"));
            game.Do("tap ImageRoot0", "key Escape");
            Assert.False(game.Shown("icon_image"));
            // The push icon appears only some time after returning from painting, not at once.
            game.Do("wait 3");
            Assert.True(game.Shown("icon_image"));
            game.Do("tap icon_close");
            Assert.False(game.Shown("icon_image"));
            // Once closed, the icon does not come back in the same session, even after a longer
            // wait.
            game.Do("tap ImageRoot0", "key Escape", "wait 4");
            Assert.False(game.Shown("icon_image"));
        }
    }

    [Fact]
    public void Resources_ViewsSoundsAndLaunchImages()
    {
        using (Game game = new Game())
        {
            // The launch icon's first four bytes must match the fixed leading bytes.
            byte[] icon = File.ReadAllBytes(Launch.IconPath);
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, icon[0..4]);
            Assert.True(File.Exists(Path.Combine(game.Data, "ShareImage.png")));
            GameObject view = null;
            // The checks right after each load rely on its callback having run by the time the
            // call returns.
            ResourceManager.LoadGameObject(ResourceDefine.UIPath + "MarkPanel", (obj) => view = obj);
            Assert.NotNull(view.FindChild("YearCard"));
            object[] sound = null;
            ResourceManager.LoadRes(ResourceDefine.Sounds + "click", (h) => sound = h);
            // The click sound is expected to last 0.1 seconds, compared to three decimal places.
            Assert.Equal(0.1f, ((AudioClip)sound[0]).length, 3);
        }
    }
}

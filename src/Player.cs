/*
 * Keeps the player's image progress and sound flag in one static instance, stored in CSData.dat as
 * comma-joined ID strings. Init creates main and calls LoadConfig, which reads owned, correct and
 * unlocked IDs and seeds a default unlock set when none is saved. LoadConfig also derives
 * LockedImage from every ImageInfoData row that is not unlocked, so that table must be built and
 * initialised before Player.Init. SaveConfig writes the lists back, and the mark state is stored
 * as a deadline compared with the current time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class Player
{
    /// <summary>
    /// Only Init sets this, so it is null before Init runs.
    /// </summary>
    public static Player main;

    //喇叭
    public int SoundOpen;
    /// <summary>
    /// True until the local clock passes markTargetTime, so no timer is needed; a target of zero
    /// ticks is already past.
    /// </summary>
    public bool Mark
    {
        get { return System.DateTime.Now <= markTargetTime; }
    }

    private bool mark = false;
    public DateTime markTargetTime;


    public UserDelegate MarkDelegate = new UserDelegate();

    //拥有图片的ID
    public List<string> ownedImage = new List<string>();
    //正确图片的ID
    public List<string> correntImage = new List<string>();
    //解锁图片的ID
    public List<string> unlockImage = new List<string>();

    //可以免费解锁图片的集合，看广告才能解锁
    public List<string> NeedWatchAdunlockImage = new List<string>();
    //消耗金币才能解锁图片集合
    public List<string> NeedCommitunlockImage = new List<string>();

    //全部图片数据集合
    private List<ImageInfo> AllImageInfos;
    //已解锁图片数据集合
    private List<ImageInfo> UnlockImageInfos;
    //未解锁图片数据集合
    private List<ImageInfo> LockImageInfos;
    //还没有解锁的图片集合
    public List<string> LockedImage = new List<string>();

    /// <summary>
    /// Replaces any earlier instance, so the lists that LoadConfig appends to always start empty.
    /// </summary>
    public static void Init()
    {
        main = new Player();
        main.LoadConfig();
    }

    private void RefreshUnlockImageInfos()
    {
        UnlockImageInfos.Clear();
        for (int i = 0; i < unlockImage.Count; i++)
        {
            if (!UnlockImageInfos.Contains(TemplateManager.GetTemplateData<ImageInfoData>().GetTemplate(unlockImage[i])))
            {
                UnlockImageInfos.Add(TemplateManager.GetTemplateData<ImageInfoData>().GetTemplate(unlockImage[i]));
            }
        }
    }

    private void RefreshLockImageInfos()
    {
        RefreshLockImage();
        LockImageInfos.Clear();
        for (int i = 0; i < LockedImage.Count; i++)
        {
            if (!LockImageInfos.Contains(TemplateManager.GetTemplateData<ImageInfoData>().GetTemplate(LockedImage[i])))
            {
                LockImageInfos.Add(TemplateManager.GetTemplateData<ImageInfoData>().GetTemplate(LockedImage[i]));
            }
        }
    }

    //初始化 或者 读取数据
    public void LoadConfig()
    {
        // A null result means nothing was loaded, so an empty CSData is used instead.
        object file = SaveLoad.LoadData(typeof(CSData), "CSData.dat");
        CSData data;
        if (file == null)
            data = new CSData();
        else
            data = (CSData)file;
        //拥有图片的ID
        string ownedStr = data.ownedImage;
        // Splitting an empty string would yield one empty ID, so an empty field adds nothing.
        if (!string.IsNullOrEmpty(ownedStr))
        {
            string[] writeImages = ownedStr.Split(',');
            for (int i = 0; i < writeImages.Length; i++)
            {
                ownedImage.Add(writeImages[i]);
            }
        }
        //正确图片
        string correntStr = data.correctImage;
        if (!string.IsNullOrEmpty(correntStr))
        {
            string[] currectImages = correntStr.Split(',');
            for (int i = 0; i < currectImages.Length; i++)
            {
                correntImage.Add(currectImages[i]);
            }
        }
        //已解锁图片
        string unlockStr = data.unlockImage;
        // With no saved unlock list, four fixed IDs start unlocked; a saved list replaces them
        // entirely.
        if (string.IsNullOrEmpty(unlockStr))
        {
            unlockStr = "1000010004,1000010005," +
                "1006040006,1006040009";
        }
        string[] unlockImages = unlockStr.Split(',');
        for (int i = 0; i < unlockImages.Length; i++)
        {
            unlockImage.Add(unlockImages[i]);
        }


        // markTime holds DateTime ticks as text, as SaveConfig writes them.
        markTargetTime = new System.DateTime(UtilTools.LongParse(data.markTime, 0));

        //可以看广告解锁的图片集合
        // Ad and coin lists are rebuilt from these constants on every load, not read from the save
        // file.
        string WatchStr = //第一章
            "1000010001,1000010002,1000010003,1000020001,1000020002,1000020003,1000020004,1000020005,1000020006,1000020007,1000020008,1000020009,"+
            "1000030001,1000030002,1000030003,1000030004,1000030005,1001010014,1001050008," +
            //第四章
            "1004000002,1004000003,1004000004,1004000005,1004000006,"+
            "1004040001,1004040002,1004040003,1004040004,1004040005,1004040006,1004040007,1004040008,1004040009,1004040010,1004040011,1004040012,"+
            "1004050001,1004050002,1004050003,1004050004,1004050005,1004050006,1004050007,1004050008,1004050009,1004050010,1004050011,"+
            "1004060001,1004060002,1004060003,1004060004,"+
            //第5章
            "1005010001,1005010002,1005010003,1005010004,1005010005,1005030001,1005030003,1005030004,1005030005,1005030006,1005040001,1005040002,1005040003,1005040004,"+
            //第六章
            "1006000001,1006000002,1006000003,1006000004,1006010001,1006010002,1006010003,1006020003,1006020007,1006020008,1006020009,1006020010,1006020011,1006020012,1006040001,1006040002,1006040003,1006040004,1006040008,1006040010,1006040011,"+
            "1006040012,1006040013,"+
            //第七章
            "1007010001,1007010002,1007010004,1007010005,"+
            //第八章
            "1008000001,1008000002";
        // Split yields one entry per comma-separated ID, in the order written.
        string[] WatchAds = WatchStr.Split(',');
        for (int i = 0; i < WatchAds.Length; i++)
        {
            NeedWatchAdunlockImage.Add(WatchAds[i]);
        }

        //可以消耗道具解锁的图片集合
        // Entries are matched as whole strings, so any text after the digits is part of the ID.
        string CommitStr = "1009010001,1003020002Fenice,1005020005Town,1007010003Elsa";
        string[] CommitCoins = CommitStr.Split(',');
        for (int i = 0; i < CommitCoins.Length; i++)
        {
            NeedCommitunlockImage.Add(CommitCoins[i]);
        }

        // This is the same list object as ImageInfoData.infos, so its order follows any
        // ImageInfoData.Sort call.
        AllImageInfos = TemplateManager.GetTemplateData<ImageInfoData>().infos;
        //按ID存储到已锁定的集合
        for (int i = 0; i < AllImageInfos.Count; i++)
        {
            // LockedImage becomes every table image whose Name is not in unlockImage, each listed
            // once.
            if (!unlockImage.Contains(AllImageInfos[i].Name) && !LockedImage.Contains(AllImageInfos[i].Name))
            {
                LockedImage.Add(AllImageInfos[i].Name);
            }
        }
        // After a one-second timer named delay, the unlocked and correct counts are passed to
        // TJGA.T0F.
        TimerManager.AddDelayTimer("delay",
            1f,
            (h) => { TJGA.T0F(unlockImage.Count, correntImage.Count); });
    }

    /// <summary>
    /// Rebuilds LockedImage from AllImageInfos after unlockImage changes, so LoadConfig must have
    /// set AllImageInfos first.
    /// </summary>
    public void RefreshLockImage()
    {
        LockedImage.Clear();
        //按ID存储到已锁定的集合
        for (int i = 0; i < AllImageInfos.Count; i++)
        {
            if (!unlockImage.Contains(AllImageInfos[i].Name) && !LockedImage.Contains(AllImageInfos[i].Name))
            {
                LockedImage.Add(AllImageInfos[i].Name);
            }
        }
    }

    //保存数据
    public void SaveConfig()
    {
        // A fresh CSData is filled, so any field not set below is written with its default.
        CSData data = new CSData();
        string writeOwnedImageID = string.Empty;
        // Joins IDs in list order: ["a","b"] gives "a", then "a" followed by the ',' and "b"
        // pieces, matching the Split in LoadConfig. While the text is still empty, an empty ID
        // leaves it empty and the next ID starts the string.
        foreach (var imageID in ownedImage)
        {
            if (string.IsNullOrEmpty(writeOwnedImageID))
            {
                writeOwnedImageID = imageID;
            }
            else
            {
                writeOwnedImageID += UtilTools.StringBuilder(',', imageID);
            }
        }
        data.ownedImage = writeOwnedImageID;

        string writeCurrentImageID = string.Empty;
        foreach (var imageID in correntImage)
        {
            if (string.IsNullOrEmpty(writeCurrentImageID))
            {
                writeCurrentImageID = imageID;
            }
            else
            {
                writeCurrentImageID += UtilTools.StringBuilder(',', imageID);
            }
        }
        data.correctImage = writeCurrentImageID;

        string unlockStr = string.Empty;
        foreach (var imageID in unlockImage)
        {
            if (string.IsNullOrEmpty(unlockStr))
            {
                unlockStr = imageID;
            }
            else
            {
                unlockStr += UtilTools.StringBuilder(',', imageID);
            }
        }
        data.unlockImage = unlockStr;

        // Ticks store the full DateTime value, and LoadConfig parses them back into
        // markTargetTime.
        data.markTime = markTargetTime.Ticks.ToString();
        Debug.Log("时间:" + data.markTime);

        //解锁图片
        string NeedWatchAdunlockImageStr = string.Empty;
        foreach (var imageID in NeedWatchAdunlockImage)
        {
            if (string.IsNullOrEmpty(NeedWatchAdunlockImageStr))
            {
                NeedWatchAdunlockImageStr = imageID;
            }
            else
            {
                NeedWatchAdunlockImageStr += UtilTools.StringBuilder(',', imageID);
            }
        }
        // This field is stored empty, and LoadConfig never reads it.
        data.NeedWatchAdunlockImage = string.Empty;


        string NeedCommitunlockImageStr = string.Empty;
        foreach (var imageID in NeedCommitunlockImage)
        {
            if (string.IsNullOrEmpty(NeedCommitunlockImageStr))
            {
                NeedCommitunlockImageStr = imageID;
            }
            else
            {
                NeedCommitunlockImageStr += UtilTools.StringBuilder(',', imageID);
            }
        }
        // Also stored empty and never read by LoadConfig.
        data.NeedCommitunlockImage = string.Empty;

        // Overwrites CSData.dat with this whole snapshot.
        SaveLoad.SaveData(data, typeof(CSData), "CSData.dat");
    }

}

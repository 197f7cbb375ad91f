/*
 * A scene singleton: Awake stores the component in instance, so other scripts reach the review
 * panel through Commit.instance. HasCommit keeps the review flag across runs in PlayerPrefs as 1
 * or 0.
 */
using UnityEngine;

/// <summary>
/// 评论解锁: the review offer. Confirming opens the store's review page and unlocks the review
/// pictures for good.
/// </summary>
public class Commit : MonoBehaviour
{
    public static Commit instance;
    public GameObject CommitPanel;

    public static bool HasCommit
    {
        get { return PlayerPrefs.GetInt("HasCommit", 0) == 1; }
        set { PlayerPrefs.SetInt("HasCommit", value ? 1 : 0); }
    }

    void Awake()
    {
        instance = this;
    }

    public void CommitShow()
    {
        CommitPanel.SetActive(true);
    }

    public void CommitHide()
    {
        CommitPanel.SetActive(false);
    }

    public void CommitOK()
    {
        Debug.Log("评论解锁");
        TJ.APP.Api.Review();
        HasCommit = true;
        // Each review picture joins the unlocked list at most once, so confirming a second time
        // adds no duplicates; the list changes in memory and is not saved here.
        foreach (string imageID in Player.main.NeedCommitunlockImage)
        {
            if (!Player.main.unlockImage.Contains(imageID))
                Player.main.unlockImage.Add(imageID);
        }
        CommitPanel.SetActive(false);
        UIManager.GetPanelScript<MainPanel>().ResotreBuySuccess();
    }
}

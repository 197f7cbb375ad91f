/*
 * Shows an icon image and its close button three seconds after PushClick, and hides both 0.1
 * seconds after PushIconClose. A static flag lets the icons appear at most once while it stays
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PushIconPanel : MonoBehaviour {
    public static PushIconPanel Instance = null;

    public Image icon_image;
    public Image icon_close;

    /// <summary>
    /// Static, so every instance shares it; once true, PushMiniIconAdShow shows nothing.
    /// </summary>
    static bool HasShowPushAd = false;

    void Awake()
    {
        Instance = this;
        Debug.Log("----------PushIconPanel-------awake-----------------");
    }

    void Start () {
        Debug.Log("--------------------互推开始-------------------------");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PushClick()
    {
        Debug.Log("---------开始互推-----------");
        // Repeat clicks start more coroutines, but only the first to finish sets the flag and
        // shows the icons.
        StartCoroutine(PushMiniIconAdShow());
    }

    IEnumerator PushMiniIconAdShow()
    {
        yield return new WaitForSeconds(3f);
        if (!HasShowPushAd)
        {
            HasShowPushAd = true;
            icon_image.gameObject.SetActive(true);
            icon_close.gameObject.SetActive(true);
        }
    }

    public void PushIconClickUrl()
    {
        Debug.Log("------打开互推的链接---------");
    }

    public void PushIconClose()
    {
        StartCoroutine(PushIconDelayClose());
    }

    IEnumerator PushIconDelayClose()
    {
        // Closing does not reset HasShowPushAd, so later clicks never bring the icons back.
        yield return new WaitForSeconds(0.1f);

        icon_image.gameObject.SetActive(false);
        icon_close.gameObject.SetActive(false);
    }

}

/*
 * Shows an insert image and its close button one second after PushInertClick, and hides them 0.1
 * seconds after PushInertClose. There is no show-once flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PushPannel : MonoBehaviour {
    public static PushPannel Instance;

    public Image Insert_image;
    public Image Insert_close;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PushInertClick()
    {
        // Every click starts its own coroutine, so the images reappear after each click, even if
        // they were closed in between.
        StartCoroutine(PushMiniInsertAdShow());
    }

    IEnumerator PushMiniInsertAdShow()
    {
        yield return new WaitForSeconds(1f);
        Insert_image.gameObject.SetActive(true);
        Insert_close.gameObject.SetActive(true);
    }

    public void PushInertClickUrl()
    {
        Debug.Log("------打开互推的链接---------");
    }

    public void PushInertClose()
    {
        StartCoroutine(PushInertDelayClose());
    }

    IEnumerator PushInertDelayClose()
    {
        yield return new WaitForSeconds(0.1f);
        Insert_image.gameObject.SetActive(false);
        Insert_close.gameObject.SetActive(false);
    }

}

/*
 * A Unity component that shows or hides one assigned GameObject. Other code reaches it through a
 * static instance that Awake sets.
 */
using UnityEngine;

public class ChannelPromoFatherControl : MonoBehaviour
{
    public GameObject ChannelPromoFatherObj;
    /// <summary>
    /// Holds the most recently awakened instance and stays null until some instance's Awake has
    /// run.
    /// </summary>
    public static ChannelPromoFatherControl mInstance;

    void Awake()
    {
        mInstance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowChannelPromoFatherObj()
    {
        ChannelPromoFatherObj.SetActive(true);
    }

    public void HidePromoFatherObj()
    {
        ChannelPromoFatherObj.SetActive(false);
    }

}

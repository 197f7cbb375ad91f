/*
 * Exposes the last awakened component through the static Instance and logs on Awake. PushH5Show
 * writes one log line and does nothing else.
 */
using UnityEngine;
using System.Collections;

public class PushH5 : MonoBehaviour {

    public static PushH5 Instance;
    void Awake()
    {
        Instance = this;
        Debug.Log("----------PushH5-------awake-----------------");
    }


    void Start () {
	}

    public void PushH5Show()
    {
        Debug.Log("---------开始H5互推-----------");
    }

    IEnumerator DelayPushH5Show()
    {
        yield return new WaitForSeconds(1f);
    }

	
	// Update is called once per frame
	void Update () {
	
	}
}

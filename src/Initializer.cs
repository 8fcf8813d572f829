/*
 * Registers the AndroidToUnity object as the native callback target on start, then each frame
 * copies a newly received reward payload into text and clears the flag.
 */
using UnityEngine;

public class Initializer : MonoBehaviour {

	public string text;
	private GameObject m_GVListener;
	private bool bTogle;
	
	// Use this for initialization
	void Start ()
	{
		m_GVListener = GameObject.Find("AndroidToUnity");
		
		UnityToAndroid.setUnityListerner(m_GVListener);
		text = string.Empty;
		bTogle = false;
	}
	
	void Update()
	{

        if (m_GVListener.GetComponent<AndroidToUnity>().CPIResultOK == true)
        {
            m_GVListener.GetComponent<AndroidToUnity>().CPIResultOK = false;
            text = "CPIOK = " + m_GVListener.GetComponent<AndroidToUnity>().CPI;
        }
	}
}

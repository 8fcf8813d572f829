/*
 * Registers the AndroidToUnity object as the native callback target on start, then each frame
 * copies a newly received reward payload into text and clears the flag.
 */
using UnityEngine;

public class Initializer : MonoBehaviour {

	public string text;
	private GameObject m_AndroidToUnity;
	private bool bTogle;
	
	// Use this for initialization
	void Start ()
	{
		m_AndroidToUnity = GameObject.Find("AndroidToUnity");
		
		UnityToAndroid.setUnityListerner(m_AndroidToUnity);
		text = string.Empty;
		bTogle = false;
	}
	
	void Update()
	{

        if (m_AndroidToUnity.GetComponent<AndroidToUnity>().CPIResultOK == true)
        {
            m_AndroidToUnity.GetComponent<AndroidToUnity>().CPIResultOK = false;
            text = "CPIOK = " + m_AndroidToUnity.GetComponent<AndroidToUnity>().CPI;
        }
	}
}

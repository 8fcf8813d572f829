/*
 * The iOS build's purchase listener. IapUIGroup calls it only for the IOSFREE versions; this build
 * has no iOS store, so a purchase reported here is only logged and nothing is bought.
 */
using UnityEngine;

public class RalratiaiOSListener : MonoBehaviour
{
	protected static RalratiaiOSListener _instance;
	public static RalratiaiOSListener instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
	}

	public void OnPurchasesComplete(string productId)
	{
		Debug.Log("RalratiaiOSListener.OnPurchasesComplete " + productId + ": no iOS store in this build, nothing is bought");
	}
}

/*
 * Static checks of Unity's Application.internetReachability: no network, local area network, or
 * carrier data. The class carries SLua's CustomLuaClass attribute.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class NetworkReachabilityScript : MonoBehaviour {
	void Start () {
	
	}
	//判断网络是否可用
	public static bool NotReachable()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable){
			return true;
		}
		return false;
	}
	
	//判断WIFI或者有线连接网络
	public static bool AreaNetwork()
	{
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
			return true;
		}
		return false;
	}
	
	//判断移动网络
	public static bool DataNetwork()
	{
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
			return true;
		}
		return false;
	}

}

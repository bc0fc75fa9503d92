/// <summary>
/// Reports on the device's network interfaces through Unity's log and returns identifiers for the
/// device. DisplayTypeAndAddress logs the interface count, then for each interface its description
/// underlined with as many equals signs, followed by its type, physical address, receive-only flag
/// and multicast flag. GetAllMacAddress branches on platform. On Android and iPhone it returns a
/// one-element array holding SystemInfo.deviceUniqueIdentifier, which is Unity's device ID and not
/// a hardware address. Elsewhere it returns one physical-address string per interface, in the order
/// the system lists them, written as bare hex digits with no separators. GetAllMacAddress_Android2
/// asks the Android Wi-Fi service for the connection's MAC address through JNI, and keeps the
/// service object in a static field so that later calls skip the activity lookup.
/// </summary>
public class NetworkInfo
{

    public static void DisplayTypeAndAddress()
    {
        System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
        int nicCount = nics.Length;
        UnityEngine.Debug.Log(nicCount + " nics");
        foreach (System.Net.NetworkInformation.NetworkInterface adapter in nics)
        {
            adapter.GetIPProperties();
            UnityEngine.Debug.Log(adapter.Description);
            UnityEngine.Debug.Log(string.Empty.PadLeft(adapter.Description.Length, '='));
            UnityEngine.Debug.Log("  Interface type .......................... : " + adapter.NetworkInterfaceType);
            UnityEngine.Debug.Log("  Physical Address ........................ : " + adapter.GetPhysicalAddress().ToString());
            UnityEngine.Debug.Log("  Is receive only.......................... : " + adapter.IsReceiveOnly);
            UnityEngine.Debug.Log("  Multicast................................ : " + adapter.SupportsMulticast);
        }
    }

    public static string[] GetAllMacAddress()
    {

        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android ||
            UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            return GetAllMacAddress_Android_iOS();
        }
        else
        {
            return GetAllMacAddress_Windos();
        }

    }
    //-----------------------------------------------  WINDOS
    private static string[] GetAllMacAddress_Windos()
    {
        System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
        string[] address =new string[nics.Length];
        int t = 0;
        foreach (System.Net.NetworkInformation.NetworkInterface adapter in nics)
        {
            adapter.GetIPProperties();
            address[t] = (adapter.GetPhysicalAddress().ToString());
            t++;
        }
        return address;

    }
    //----------------------------------------------  ANDROID 2
    private static   UnityEngine.AndroidJavaObject mWiFiManager;
    private static string[] GetAllMacAddress_Android2()
    {

        string[] add = new string[1];
        string macAdd = "";
        if (mWiFiManager == null)
        {
            using (var player = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var activity = player.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity"))
                mWiFiManager = activity.Call<UnityEngine.AndroidJavaObject>("getSystemService", "wifi");
        }

        macAdd = mWiFiManager.Call<UnityEngine.AndroidJavaObject>("getConnectionInfo").Call<string>("getMacAddress");
        add[0] = macAdd;
        return add;

    }

    //-----------------------------------------------  ANDROID - iPHONE 
    private static string[] GetAllMacAddress_Android_iOS()
    {
        return new string[1] { UnityEngine.SystemInfo.deviceUniqueIdentifier};
    }
 }

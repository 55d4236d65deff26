/*
 * Decides whether an update notice should be pushed by comparing a local version string with
 * AnnouncementManager.Net_version.
 */
using UnityEngine;

public class PublicTools{
    /// <summary>
    /// 根据传入的版本号进行是否push更新的公告
    /// </summary>
    public static bool CheckVersion(string localVersion){
        string[] localStrs = localVersion.Split(new string[] { "." }, System.StringSplitOptions.None);
        int bMajor = System.Convert.ToInt32(localStrs[0]);
        int bMinor = System.Convert.ToInt32(localStrs[1]);
        int bUpdate = System.Convert.ToInt32(localStrs[2]);

        string[] netStrs = AnnouncementManager.Net_version.Split(new string[] { "." }, System.StringSplitOptions.None);
        int major = System.Convert.ToInt32(netStrs[0]);
        int minor = System.Convert.ToInt32(netStrs[1]);
        int update = System.Convert.ToInt32(netStrs[2]);

        if (major > bMajor){
            return true;
        } else if (major == bMajor){
            if (minor > bMinor){
                return true;
            } else if (minor == bMinor){
                if (update > bUpdate){
                    return true;
                } else if (update == bUpdate){
                    return false;
                }
            }
        }
        return false;
    }
}

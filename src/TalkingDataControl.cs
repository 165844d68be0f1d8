/*
 * Forwards gameplay analytics to TalkingData through static methods that all do nothing while
 * isActive is false. Character-appearance events go out on every platform, but level begin,
 * completion and failure reports are sent only on Android.
 */
using UnityEngine;
using TalkingData;
using System.Collections.Generic;

public class TalkingDataControl : MonoBehaviour {

    public static bool isActive = true;

    //000:主角上场
    private static string[] EVNETS = new string[]{ "主角id=0上场次数", "主角id=1上场次数", "主角id=2上场次数", "主角id=3上场次数", "主角id=4上场次数" };
    private static string[] EVENT_NAME = new string[]{ "主角上场" };
    /// <summary>
    /// eventsID must be 0–4 and eventNameID must be 0, because both index the arrays directly. For
    /// example, OnEvent(2,0) sends the third event name with a map whose single key from EVENT_NAME
    /// holds "1".
    /// </summary>
    public static void OnEvent(int eventsID,int eventNameID) {
        if (!isActive) {
            return;
        }
        Dictionary<string, object> map = new Dictionary<string, object>();
        map.Add(EVENT_NAME[eventNameID], "1");
        TalkingDataGA.OnEvent(EVNETS[eventsID], map);
    }

    /// <summary>
    /// 开始在地图上的关卡
    /// </summary>
    /// <param name="missionId"></param>
    public static void onBegin(string missionId) {
        if (!isActive) {
            return;
        }
        if (Application.platform != RuntimePlatform.Android) return;
        TDGAMission.OnBegin(missionId);
    }
    /// <summary>
    /// 完成地图中某一关卡
    /// </summary>
    /// <param name="missionId"></param>
    public static void onCompleted(string missionId)
    {
        if (!isActive)
        {
            return;
        }
        if (Application.platform != RuntimePlatform.Android) return;
        TDGAMission.OnCompleted(missionId);
    }
    /// <summary>
    /// 未完成地图中某一关卡
    /// </summary>
    /// <param name="missionId"></param>
    /// <param name="cause"></param>
    public static void onFailed(string missionId, string cause)
    {
        if (!isActive)
        {
            return;
        }
        if (Application.platform != RuntimePlatform.Android) return;
        TDGAMission.OnFailed(missionId, cause);
    }
}

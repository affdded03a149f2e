/*
 * Singleton keeping the last server time and a local next-feed time, which RefreshServerTime
 * resets to the local moment the server day ends.
 */
using System;

using UnityEngine;
using G_Engine;
using System.Xml.Serialization;

public class G_TimeManager : G_Singleton<G_TimeManager>  {

	/// <summary>
	/// 如果此数值>MinValue则标记为收到过服务器的请求
	/// </summary>
	public DateTime serverTime = DateTime.MinValue;
    public DateTime LocalNextFeeTime = DateTime.MinValue; //本地下次喂食时间

    protected G_TimeManager() { }

    public void RefreshServerTime(String time)
    {
		this.serverTime = DateTime.Parse(time);
        //重置本地下次喂食时间
        TimeSpan ts = this.serverTime.AddDays(1).Date - this.serverTime;
        // Server 22:00 gives ts 2 h; changes within 60 s keep the old value.
        if ((DateTime.Now + ts - LocalNextFeeTime).TotalSeconds > 60
            || (DateTime.Now + ts - LocalNextFeeTime).TotalSeconds < -60)
        {
            LocalNextFeeTime = DateTime.Now + ts;
        }
    }

}

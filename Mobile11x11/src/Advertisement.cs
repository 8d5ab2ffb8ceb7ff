/*
 * Holds an alliance's remaining ad count for the day and the last ad timestamp, both copied from
 * the server's alliance ads record.
 */
using selrizo;
using Selravex.Utils;

public class Advertisement
{
    public Advertisement()
    {
    }

    public int  Left       { get; set; }
    public long LastTime   { get; set; }

    public void UpdateFromProfile(AllianceAds ads)
    {           
        Left = ads.ads_left_today;
        LastTime = ads.ads_date;
    }
}

// A stand-in for the ad networks (Yomob's among them): no ad service is reached. A load is always
// filled, a show reports the ad watched to the end, and each call prints what it does.
using System;

public static class AdNetwork
{
    public static void Load(string adId, Action loaded)
    {
        Console.WriteLine("[ad network] loaded " + adId);
        loaded();
    }

    public static void Show(string adId, Action watched)
    {
        Console.WriteLine("[ad network] showed " + adId + ", watched to the end");
        watched();
    }

    public static void Hide(string adId)
    {
        Console.WriteLine("[ad network] hid " + adId);
    }
}

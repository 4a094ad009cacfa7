using UnityEngine;

/// <summary>
/// Video ads through the AdColony SDK; menus show their ad button while a video is available.
/// </summary>
public class MyAdcolony
{
    private static MyAdcolony _inst;

    public delegate void Callback_adcolony(bool show);
    public event Callback_adcolony callback_MyAdcolony_menu;

    public static MyAdcolony GetInst()
    {
        if (_inst == null)
        {
            _inst = new MyAdcolony();
        }
        return _inst;
    }

    public bool videoAvailable
    {
        get { return AdColony.IsVideoAvailable(MyConstants.adcolony_zone_id); }
    }

    public void Configure()
    {
        AdColony.Configure(MyConstants.adcolony_app_id, MyConstants.adcolony_zone_id);
        if (callback_MyAdcolony_menu != null) callback_MyAdcolony_menu(videoAvailable);
    }

    public void PlayAdd()
    {
        if (videoAvailable)
        {
            AdColony.ShowVideoAd(MyConstants.adcolony_zone_id);
        }
    }
}

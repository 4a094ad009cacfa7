/*
 * Builds the backend's GET requests and routes their answers. On first use, GetInst makes one
 * shared instance and a persistent GameObject carrying the Ingame_webservice that queues the
 * requests. Each public call becomes an action name plus name/value pairs appended to
 * MyConstants.backend_url. Answers reach listeners through the static events, and a failed request
 * reaches callback_error through RaiseError.
 */
using System;
using UnityEngine;

/// <summary>
/// The backend's calls. Answers come back through the static callbacks as JSON text.
/// </summary>
public class Ingame_webservice_callback
{
    public delegate void Callback_json(string json);
    public delegate void Callback_error(Ingame_webservice.EnumErrorCodes err, string description);

    /// <summary>
    /// These events are static, so a subscriber stays referenced until it removes itself.
    /// </summary>
    public static event Callback_json callback_total_gifts_from_backend;
    public static event Callback_json callback_friends_returned_from_backend;
    public static event Callback_error callback_error;

    private static Ingame_webservice_callback _inst;
    private Ingame_webservice _webservice;

    public static Ingame_webservice_callback GetInst()
    {
        if (_inst == null)
        {
            _inst = new Ingame_webservice_callback();
            GameObject go = new GameObject("Ingame_webservice");
            // DontDestroyOnLoad keeps the request queue alive across scene loads, so requests made
            // before a load still get their answers.
            UnityEngine.Object.DontDestroyOnLoad(go);
            _inst._webservice = go.AddComponent<Ingame_webservice>();
        }
        return _inst;
    }

    public static void RaiseError(Ingame_webservice.EnumErrorCodes Perr, string Pdescription)
    {
        if (callback_error != null) callback_error(Perr, Pdescription);
    }

    /// <summary>
    /// Sends action with its values, each escaped, as a GET to MyConstants.backend_url.
    /// </summary>
    private void Request(string Paction, Action<string> Panswer, params string[] Pvalues)
    {
        string url = MyConstants.backend_url + "?action=" + Paction;
        // Pvalues is read as name, value pairs: a null value drops its pair, and an unpaired
        // trailing name is ignored. Only values are escaped, so ("uniqueid", "a b") adds
        // &uniqueid=a%20b.
        for (int i = 0; i + 1 < Pvalues.Length; i += 2)
        {
            if (Pvalues[i + 1] != null)
            {
                url += "&" + Pvalues[i] + "=" + Uri.EscapeDataString(Pvalues[i + 1]);
            }
        }
        Debug.Log("Ingame_webservice_callback.Request() -> " + url);
        _webservice.Send(url, Panswer);
    }

    private string UniqueId()
    {
        return Ingame_settings.GetInst().property_user_uniqueid;
    }

    public void GetTotalGifts()
    {
        // The lambda reads the event only when the answer arrives, so listeners added after
        // sending still receive it.
        Request("get_total_gifts", json => { if (callback_total_gifts_from_backend != null) callback_total_gifts_from_backend(json); });
    }

    public void RegistrerUserDefaultUser()
    {
        // No answer callback is passed, so the reply text is dropped and only a failure is
        // reported.
        Request("register_user", null, "uniqueid", UniqueId());
    }

    public void UpdateScore(string Phighscore, string Pgifts)
    {
        Request("update_score", null, "uniqueid", UniqueId(), "highscore", Phighscore, "gifts", Pgifts);
    }

    /// <summary>
    /// Uses the unique id the caller passes, not the stored one.
    /// </summary>
    public void AddFacebookInfo(string Pusername, string Pfirstname, string Plastname, string Pfacebookid, string Puniqueid)
    {
        Request("add_facebook_info", null, "uniqueid", Puniqueid, "username", Pusername, "firstname", Pfirstname,
            "lastname", Plastname, "facebookid", Pfacebookid);
    }

    /// <summary>
    /// Pfriends is a comma-separated list of facebook ids; the answer is the friends list.
    /// </summary>
    public void AddUpdateFriends(string Pfacebookid, string Pfriends, string Puniqueid)
    {
        Request("update_friends", FriendsReturned, "uniqueid", Puniqueid, "facebookid", Pfacebookid, "friends", Pfriends);
    }

    public void GetFriends()
    {
        Request("get_friends", FriendsReturned, "uniqueid", UniqueId());
    }

    private void FriendsReturned(string json)
    {
        if (callback_friends_returned_from_backend != null) callback_friends_returned_from_backend(json);
    }
}

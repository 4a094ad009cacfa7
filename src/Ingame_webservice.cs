using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the backend requests one after the other, so the server sees them in the order they were
/// made.
/// </summary>
public class Ingame_webservice : MonoBehaviour
{
    public enum EnumErrorCodes
    {
        request_failed
    }

    private Queue<KeyValuePair<string, Action<string>>> _requests = new Queue<KeyValuePair<string, Action<string>>>();
    private bool _running = false;

    /// <summary>
    /// GETs the url; the answer text goes to Panswer, a failure to callback_error.
    /// </summary>
    public void Send(string Purl, Action<string> Panswer)
    {
        _requests.Enqueue(new KeyValuePair<string, Action<string>>(Purl, Panswer));
        if (!_running)
        {
            StartCoroutine(RunRequests());
        }
    }

    IEnumerator RunRequests()
    {
        _running = true;
        while (_requests.Count > 0)
        {
            KeyValuePair<string, Action<string>> request = _requests.Dequeue();
            WWW www = new WWW(request.Key);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("Ingame_webservice.RunRequests() -> error:" + www.error);
                Ingame_webservice_callback.RaiseError(EnumErrorCodes.request_failed, www.error);
            }
            else if (request.Value != null)
            {
                request.Value(www.text);
            }
        }
        _running = false;
    }
}

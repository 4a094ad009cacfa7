/*
 * Parses the backend's friends answer into a shared list of PlayerFacebook entries; gifts and
 * highscore stay strings, as the JSON gives them.
 */
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Reads the backend's friends answer: {"players":[{"facebookid", "firstname", "lastname",
/// "gifts", "highscore"}, ...]}.
/// </summary>
public class JsonWrapperPlayers
{
    private static JsonWrapperPlayers _inst;
    public List<PlayerFacebook> _player = new List<PlayerFacebook>();

    public static JsonWrapperPlayers GetInst()
    {
        if (_inst == null)
        {
            _inst = new JsonWrapperPlayers();
        }
        return _inst;
    }

    public void SetPlayers(string json)
    {
        // A new list rather than a cleared one, so a reference taken earlier keeps the old
        // players.
        _player = new List<PlayerFacebook>();
        JSONNode players = JSON.Parse(json)["players"];
        for (int i = 0; i < players.Count; i++)
        {
            JSONNode p = players[i];
            _player.Add(new PlayerFacebook
            {
                FacebookId = p["facebookid"].Value,
                Firstname = p["firstname"].Value,
                Lastname = p["lastname"].Value,
                GiftsDelivered = p["gifts"].Value,
                Highscore = p["highscore"].Value
            });
        }
    }
}

using SimpleJSON;

/// <summary>
/// Reads a single-value answer of the backend: {"value":"..."}.
/// </summary>
public class JsonWrapperValue
{
    private static JsonWrapperValue _inst;
    public string _value;

    public static JsonWrapperValue GetInst()
    {
        if (_inst == null)
        {
            _inst = new JsonWrapperValue();
        }
        return _inst;
    }

    public void SetValue(string json)
    {
        _value = JSON.Parse(json)["value"].Value;
    }
}

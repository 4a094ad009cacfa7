/// <summary>
/// One player of the backend's friends answer.
/// </summary>
public class PlayerFacebook
{
    public string FacebookId;
    public string Firstname;
    public string Lastname;
    public string GiftsDelivered;
    public string Highscore;
}

/// <summary>
/// Addresses and keys; backend_url is a setting that the host points at its server.
/// </summary>
public static class MyConstants
{
    public static string backend_url = "http://localhost:8080/";
    public static string termsOfService_url = "https://www.example.com/terms";
    public static string privacyPolicy_url = "https://www.example.com/privacy";
    public static string flurry_api_key = "YOUR_FLURRY_API_KEY";
    public static string adcolony_app_id = "YOUR_ADCOLONY_APP_ID";
    public static string adcolony_zone_id = "YOUR_ADCOLONY_ZONE_ID";
}

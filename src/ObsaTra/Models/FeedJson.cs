namespace ObsaTra.Models
{
    /// <summary>
    /// Request type of LicenseClient's feedback overload.
    /// </summary>
    public class FeedJson
    {
    }
}

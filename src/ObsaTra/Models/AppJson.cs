namespace ObsaTra.Models
{
    /// <summary>
    /// Request sent by the update check.
    /// </summary>
    public class AppJson
    {
        public string AppCode { get; set; }
        public int AppBuild { get; set; }
        public int AppRevision { get; set; }
    }
}

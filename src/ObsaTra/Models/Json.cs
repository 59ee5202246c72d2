namespace ObsaTra.Models
{
    /// <summary>
    /// Request sent by the login, trial, activation, sign-up and reset calls.
    /// </summary>
    public class Json
    {
        public string Password { get; set; }
        public int AppId { get; set; }
        public string AppCode { get; set; }
        public string AppName { get; set; }
        public string MachineId { get; set; }
        public bool AppInfoRequired { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string KeyId { get; set; }
    }
}

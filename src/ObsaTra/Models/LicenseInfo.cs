namespace ObsaTra.Models
{
    /// <summary>
    /// Licence and account details the server returns with an answer.
    /// </summary>
    public class LicenseInfo
    {
        public string FullName { get; set; }
        public int LoginState { get; set; }
        public string AppSupportUrl { get; set; }
        public string AppOrderUrl { get; set; }
        public string AppDashboardUrl { get; set; }
        public string CustomUrl { get; set; }
        public bool Registered { get; set; }
        public string KeyId { get; set; }
        public string LicenseStatus { get; set; }
        public int CustomerId { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// The build an update check offers.
        /// </summary>
        public int ProdId { get; set; }
        public string AppVariant { get; set; }
    }
}

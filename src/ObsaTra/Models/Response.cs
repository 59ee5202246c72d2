namespace ObsaTra.Models
{
    /// <summary>
    /// Server answer. title and msg are lower case, as the server's JSON names them.
    /// </summary>
    public class Response<T>
    {
        /// <summary>
        /// LicenseInfo starts with msg as its Remarks, so an answer without licence details (such
        /// as LicenseClient's own failure answers) still has Remarks to show.
        /// </summary>
        public Response(T data, string msg, string title)
        {
            Data = data;
            this.msg = msg;
            this.title = title;
            LicenseInfo = new LicenseInfo { Remarks = msg };
        }

        public T Data { get; set; }
        public string title { get; set; }
        public string msg { get; set; }
        public LicenseInfo LicenseInfo { get; set; }
    }
}

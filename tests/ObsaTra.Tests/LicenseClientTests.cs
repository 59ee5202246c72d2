using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ObsaTra.Models;
using ObsaTra.Properties;
using Xunit;

namespace ObsaTra.Tests
{
    /// <summary>
    /// Each call is made as the dialogs make it, through LicenseClient to the server stand-in on
    /// 127.0.0.1, with Settings.Default.ApiServer pointed at it.
    /// </summary>
    public class LicenseClientTests
    {
        /// <summary>
        /// This is the message that both failure cases expect, in msg and in LicenseInfo.Remarks.
        /// </summary>
        private const string ConnectionMessage = "Error : Please check your internet connection and try again.";

        /// <summary>
        /// Binding to port 0 lets the OS pick an unused port, which is read back and released so
        /// the server can listen on it.
        /// </summary>
        private static string FreeAddress()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        private static LicenseServer.Server StartServer(int newestRevision)
        {
            // Settings.Default is shared state, so each test points ApiServer at its own server
            // before making any call.
            Settings.Default.ApiServer = FreeAddress();
            var server = new LicenseServer.Server(Settings.Default.ApiServer, newestRevision);
            server.Start();
            return server;
        }

        private static Task<Response<object>> CheckUpdate()
        {
            var appUpdate = new AppJson { AppCode = AppsVariables.App_Code, AppBuild = AppsVariables.App_Build, AppRevision = AppsVariables.App_Revision };
            return LicenseClient.PostRequest(appUpdate, AppsVariables.ApiBase + "checkupdate", Settings.Default.ApiServer);
        }

        [Fact]
        public async Task LoginIsRefused()
        {
            using (StartServer(0))
            {
                var CustLogin = new Json { Password = Fun.Encrypt("secret", true), AppId = AppsVariables.App_Id, AppCode = AppsVariables.App_Code, AppName = AppsVariables.App_Name, MachineId = HardwareInfo.GenerateUID(AppsVariables.App_Code), AppInfoRequired = true, Email = "user@example.com" };

                var resp = await LicenseClient.PostRequest(CustLogin, AppsVariables.ApiBase + "login", Settings.Default.ApiServer);

                Assert.DoesNotContain("SUCCESS", resp.title);
                Assert.Contains("Email ID or password not correct", resp.msg);
            }
        }

        [Fact]
        public async Task UpdateCheckOffersANewerRevision()
        {
            // The server's newest revision is one above the app's, so it answers SUCCESS with
            // ProdId set to App_Revision + 1.
            using (StartServer(AppsVariables.App_Revision + 1))
            {
                var resp = await CheckUpdate();

                Assert.Contains("SUCCESS", resp.title);
                Assert.Equal(AppsVariables.App_Revision + 1, resp.LicenseInfo.ProdId);
            }
        }

        [Fact]
        public async Task UpdateCheckWithNoneNewerSaysWhy()
        {
            // With equal revisions the server answers "NO UPDATE" and Remarks "Revision N is the
            // current build.", which holds "current".
            using (StartServer(AppsVariables.App_Revision))
            {
                var resp = await CheckUpdate();

                Assert.DoesNotContain("SUCCESS", resp.title);
                Assert.Contains("current", resp.LicenseInfo.Remarks);
            }
        }

        [Fact]
        public async Task UnservedEndpointGivesErrorTitle()
        {
            using (StartServer(0))
            {
                // The server has no "nothing" endpoint, so it answers 404, and the client reports
                // that as an Error title with the connection message.
                var resp = await LicenseClient.PostRequest(new Json(), AppsVariables.ApiBase + "nothing", Settings.Default.ApiServer);

                Assert.Equal("Error", resp.title);
                Assert.Equal(ConnectionMessage, resp.msg);
            }
        }

        [Fact]
        public async Task ServerThatDoesNotAnswerGivesConnectionMessage()
        {
            // Nothing listens on this port, so the connection fails. The Response constructor
            // copies msg into LicenseInfo.Remarks, which is why both asserts match.
            Settings.Default.ApiServer = FreeAddress();

            var resp = await CheckUpdate();

            Assert.Equal(ConnectionMessage, resp.msg);
            Assert.Equal(ConnectionMessage, resp.LicenseInfo.Remarks);
            Assert.Contains("Error", resp.title);
        }
    }
}

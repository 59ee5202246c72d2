// Stand-in for the vendor's licence web service, which can't be had here. It is a licence server
// that always refuses: login, trial, activate, signup and reset answer FAILED. checkupdate compares
// the request's AppRevision with the newest revision it was given. Anything else is 404.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace LicenseServer
{
    /// <summary>
    /// Start opens the listener and a background thread that takes requests one at a time, so a
    /// slow answer holds up the next; Dispose closes the listener, which ends that loop. Only a
    /// POST whose path contains "/api/init=" is routed, by the text after it, and its body must
    /// parse as JSON.
    /// </summary>
    public class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly int newestRevision;

        public Server(string prefix, int newestRevision)
        {
            this.newestRevision = newestRevision;
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // the listener was closed
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            int at = path.IndexOf("/api/init=", StringComparison.Ordinal);
            JObject answer = null;
            if (context.Request.HttpMethod == "POST" && at >= 0)
            {
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                answer = Reply(path.Substring(at + "/api/init=".Length), JObject.Parse(body));
            }
            if (answer == null)
            {
                context.Response.StatusCode = 404;
            }
            else
            {
                byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString());
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            context.Response.Close();
        }

        private JObject Reply(string name, JObject request)
        {
            switch (name)
            {
                case "login": return Refuse("Email ID or password not correct");
                case "trial": return Refuse("No trial is granted for this machine");
                case "activate": return Refuse("The licence key is not valid");
                case "signup": return Refuse("Sign-up is closed");
                case "reset": return Refuse("The password could not be reset");
                case "checkupdate":
                    int revision = (int?)request["AppRevision"] ?? 0;
                    if (newestRevision > revision)
                    {
                        return Result("SUCCESS", "Revision " + newestRevision + " is available.", new JObject { ["ProdId"] = newestRevision });
                    }
                    return Result("NO UPDATE", "No update available.", new JObject { ["Remarks"] = "Revision " + revision + " is the current build." });
                default: return null;
            }
        }

        private static JObject Refuse(string reason)
        {
            return Result("FAILED", reason, new JObject { ["Remarks"] = reason });
        }

        private static JObject Result(string title, string msg, JObject licenseInfo)
        {
            return new JObject { ["title"] = title, ["msg"] = msg, ["LicenseInfo"] = licenseInfo };
        }
    }
}

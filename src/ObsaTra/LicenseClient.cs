/*
 * Posts a JSON body to the license API and returns the server's Response, or a locally built error
 * Response. Three overloads differ only in the body type and timeout (45 seconds for Json, 50 for
 * FeedJson and AppJson). Each creates and disposes its own HttpClient per call. Every failure
 * path, whether an exception, a non-success status or an empty body, yields a title containing
 * "Error". Callers test for that text to decide whether to retry against another server.
 */
using ObsaTra.Models;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace ObsaTra
{
    public static class LicenseClient
    {
        public static async Task<Response<Object>> PostRequest(Json values, string apibase, string mainapi)
        {
            using (var client = new HttpClient())
            {
                try
                {
                    // The caller's server address replaces the test server only when AppProduction
                    // is true.
                    var apiurl = AppsVariables.ApiTestServer;

                    if (AppsVariables.AppProduction) { apiurl = mainapi; }


                    client.BaseAddress = new Uri(apiurl);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // Every request carries the authorization code in a header named "Custom"
                    // alongside the JSON Accept header.
                    client.DefaultRequestHeaders.Add("Custom", AppsVariables.ApiAuthorizationCode);
                    client.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (compatible; AcmeInc/1.0)");
                    // A request running past 45 seconds is cancelled with TaskCanceledException.
                    // The catch below turns that into an error Response whose title carries the
                    // exception message.
                    client.Timeout = TimeSpan.FromSeconds(45);

                    // Serializes values as the JSON request body and posts it to the relative path
                    // in apibase.
                    var response = await client.PostAsJsonAsync(apibase, values);
                    if (response.IsSuccessStatusCode)
                    {
                        // A body of JSON null deserializes to null, which is reported as a
                        // connection error rather than returned.
                        var resp = await response.Content.ReadAsAsync<Response<Object>>();

                        if (resp == null)
                        {
                            return new Response<Object>(null, "Error : Please check your internet connection and try again.", "Error");
                        }

                        return resp;
                    }
                }
                catch (Exception ex)
                {
                    // "Error" in the title makes the dialogs retry against the fallback server.
                    return new Response<Object>(null, "Error : Please check your internet connection and try again.", "Error : " + ex.Message);
                }
            }
            // Reached when the server answered with a non-success status; the status code and body
            // are discarded.
            return new Response<Object>(null, "Error : Please check your internet connection and try again.", "Error");
        }

        /// <summary>
        /// Same flow as the Json overload, but for FeedJson bodies with a 50-second timeout.
        /// </summary>
        public static async Task<Response<Object>> PostRequest(FeedJson values, string apibase, string mainapi)
        {
            using (var client = new HttpClient())
            {
                try
                {
                    var apiurl = AppsVariables.ApiTestServer;

                    if (AppsVariables.AppProduction) { apiurl = mainapi; }

                    client.BaseAddress = new Uri(apiurl);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Add("Custom", AppsVariables.ApiAuthorizationCode);
                    client.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (compatible; AcmeInc/1.0)");
                    client.Timeout = TimeSpan.FromSeconds(50);

                    var response = await client.PostAsJsonAsync(apibase, values);
                    if (response.IsSuccessStatusCode)
                    {
                        var resp = await response.Content.ReadAsAsync<Response<Object>>();

                        if (resp == null)
                        {
                            return new Response<Object>(null, "Error : Please check your internet connection and try again.", "Error");
                        }

                        return resp;
                    }
                }
                catch (Exception ex)
                {
                    // The exception message is appended to the title, so the title still contains
                    // "Error" and callers still take their fallback path.
                    return new Response<Object>(null, "Error : Please check your internet connection and try again.", "Error : " + ex.Message);
                }
            }
            return new Response<Object>(null, "Error : Please check your internet connection and try again.", "Error");
        }

        /// <summary>
        /// Same flow again for AppJson bodies; this is the overload UpdateDialog uses for update
        /// checks.
        /// </summary>
        public static async Task<Response<Object>> PostRequest(AppJson values, string apibase, string mainapi)
        {
            using (var client = new HttpClient())
            {
                try
                {

                    var apiurl = AppsVariables.ApiTestServer;

                    if (AppsVariables.AppProduction) { apiurl = mainapi; }

                    client.BaseAddress = new Uri(apiurl);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Add("Custom", AppsVariables.ApiAuthorizationCode);
                    client.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (compatible; AcmeInc/1.0)");
                    client.Timeout = TimeSpan.FromSeconds(50);

                    var response = await client.PostAsJsonAsync(apibase, values);
                    if (response.IsSuccessStatusCode)
                    {
                        var resp = await response.Content.ReadAsAsync<Response<Object>>();

                        if (resp == null)
                        {
                            return new Response<Object>(null, "Error : Please check your internet connection and try again.", "Error");
                        }

                        return resp;
                    }
                }
                catch (Exception ex)
                {
                    return new Response<Object>(null, "Error : Please check your internet connection and try again.", "Error : " + ex.Message);
                }
            }
            // Non-success status codes end here with the plain "Error" title.
            return new Response<Object>(null, "Error : Please check your internet connection and try again.", "Error");
        }


    }
}

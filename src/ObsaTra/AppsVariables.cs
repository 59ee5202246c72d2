/*
 * Process-wide static settings read and written by the dialogs and the HTTP client. The server
 * fields and the authorization code shape every license request. The app code, build and revision
 * identify this copy to the update check. The remaining fields are mutable defaults and shared
 * values that any window can change, with no locking.
 */
using ObsaTra;
using ObsaTra.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;

namespace ObsaTra
{
    class AppsVariables
    {
        /// <summary>
        /// Set App Production to True or False while distribution
        /// </summary>

        internal static bool AppProduction = true;
        internal static string ApiMainServer = "https://www.vendor.example/app/";
        internal static string ApiFallbackServer = "https://www.vendor-backup.example/";
        /// <summary>
        /// LicenseClient sends to this base address only while AppProduction is false. When it is
        /// true, the address passed by the caller is used instead.
        /// </summary>
        internal static string ApiTestServer = "https://localhost:44369/"; 
        /// <summary>
        /// Endpoint names are appended to this prefix, so the update check posts to the relative
        /// path "api/init=checkupdate" under the chosen base address.
        /// </summary>
        internal static string ApiBase = "api/init=";
        internal static string UserDashboardUrl = "https://www.vendor.example/manage/";
        /// <summary>
        /// Sent as the value of the "Custom" request header on every LicenseClient request.
        /// </summary>
        internal static string ApiAuthorizationCode = "YOUR_API_AUTHORIZATION_CODE";

        // App Info
        internal static int OnUserPanel = 0;
        internal static bool CanSkipFirstLogin = true;
        internal static int App_Id = 3;
        /// <summary>
        /// App_Code, App_Build and App_Revision go into the AppJson body of the update check.
        /// UpdateDialog compares App_Revision against the stored AvailableBuild: a stored 46
        /// against revision 45 counts as an update.
        /// </summary>
        internal static string App_Code = "YOUR_APP_CODE";
        internal static string App_Name = "Files Phone and Email Extractor";
        internal static string App_Version = "11.4";
        internal static int App_Build = 2203;
        internal static int App_Revision = 45;
        internal static string App_Variant = "Premium Trial";

        internal static string Alert_Message = "";
        internal static string Alert_Title = "";
        internal static int ErrorState = 0;
        internal static string Update_Message = "";
        internal static string Custom_Message = "";

        internal static string ResetEmail = "";
        internal static string ResetPass = "";


        

        internal static bool dialogResult = false;


        internal static int defFilter = 0;
        /// <summary>
        /// defCount and defCountUser both start at 7, and strValue1 and strValueUser1 both start at
        /// the text "25". These paired groups mirror each other field for field.
        /// </summary>
        internal static int defCount = 7;
        internal static int defName = 0;
        internal static string strName = "";
        internal static string strValue1 = "25";
        internal static string strValue2 = "";
        internal static bool filterDomain = false;

        internal static int defFilterUser = 0;
        internal static int defCountUser = 7;
        internal static int defNameUser = 0;
        internal static string strNameUser = "";
        internal static string strValueUser1 = "25";
        internal static string strValueUser2 = "";
        internal static bool filterUser = false;

        internal static int defFilterNumber1 = 0;
        internal static int defFilterNumber2 = 0;
        internal static bool defFilterOepratorAnd = true;
        internal static string strValueNumber1 = "(";
        internal static string strValueNumber2 = "";
        internal static bool filterContent = false;

        internal static string filter = "";

        internal static List<string> lstRestricted1 = new List<string>();

        /// <summary>
        /// ProgressDialog opens this path when its button is pressed; while it is empty, the button
        /// does nothing.
        /// </summary>
        internal static string SavedFileName = "";


    }

}

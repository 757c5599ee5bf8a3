using tornevo.Core.API.External;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using System;
using System.Linq;
using System.IO;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.API.DBTasks
{
   internal class CloudStorage
   {
      /// <summary>
      /// Each lookup is isolated, so a failure in one is logged and does not stop the other.
      /// </summary>
      internal static void DiscoverLocalCloudFolders()
      {
         try
         {
            Configuration.cloudstorage_dropbox_localpath = DiscoverDropboxFolder();
         }
         catch (Exception ex)
         {
            Log.Exc(ex);
         }

         try
         {
            Configuration.cloudstorage_gdrive_localpath = DiscoverGoogleDrive_Dummy();
         }
         catch (Exception ex)
         {
            Log.Exc(ex);
         }
      }

      /// <summary>
      /// Finds the user's Google Drive folder if it exists on Windows.
      /// </summary>
      /// <returns>The full path to the Google Drive folder, or null if not found.</returns>
      private static string DiscoverGoogleDrive_Dummy()
      {
         // Get the user's profile folder (usually C:\Users\UserName)
         string userProfileFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

         // Google Drive desktop app typically installs in this folder
         string googleDriveFolder = Path.Combine(userProfileFolder, "Google Drive");

         if (Directory.Exists(googleDriveFolder))
            return googleDriveFolder;

         return null;
      }

      /// <summary>
      /// Reads the Dropbox info.json from LocalAppData, falling back to AppData, and returns null
      /// when neither file exists.
      /// </summary>
      private static string DiscoverDropboxFolder()
      {
         string targetPath = "Dropbox\\info.json";

         // Construct the full path to the Dropbox configuration file in AppData
         string appDataPath = Path.Combine(Environment.GetEnvironmentVariable("LocalAppData"),
                                          targetPath);

         // Check if file exists
         if (!File.Exists(appDataPath))
         {
            // Try older default path
            appDataPath = Path.Combine(Environment.GetEnvironmentVariable("AppData"),
                                      targetPath);

            if (!File.Exists(appDataPath))
            {
               return null;
            }
         }

         // Read and parse JSON
         string jsonContent = File.ReadAllText(appDataPath);
         // Throws when the JSON root is not an object. The caller catches and logs this.
         var dropboxInfo = JsonHelper.DeserializeRecursive(jsonContent) as Dict;
         Dict dictInfo = null;
         // Check if personal or business account exists
         if (dropboxInfo.ContainsKey("personal"))
         {
            dictInfo = dropboxInfo["personal"] as Dict;
         }
         else if (dropboxInfo.ContainsKey("business"))
         {
            dictInfo = dropboxInfo["business"] as Dict;
         }

         // Try to get the path from personal first, then business if personal doesn't exist
         if (dictInfo != null && dictInfo.ContainsKey("path"))
            return dictInfo["path"] as string;

         return null;

      }
   }
}

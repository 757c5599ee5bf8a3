/*
 * Loads TrueType files from a whole folder tree into the shared private font collection, then
 * lists each family that collection holds as a user font for reports.
 */
using System.Drawing;
using System.IO;
using tornevo.Core.API.ReportFiles;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Utils
{
   internal class Fonts
   {
      public static void RegisterUserFont(string filename)
      {
         Configuration.PrivateFonts.AddFontFile(filename);
      }

      public static void RegisterUserFonts(string path)
      {
         if (Directory.Exists(path))
         {
            var files = Directory.GetFiles(path, "*.ttf", SearchOption.AllDirectories);
            foreach (var item in files)
            {
               RegisterUserFont(item);
            }

            // Families are read from the whole collection, so families loaded by earlier calls are
            // counted and added again too.
            FontFamily[] family = Configuration.PrivateFonts.Families;
            Log.WriteLine($"Loading {family.Length} user font families.");
            foreach (FontFamily ft in family)
            {
               ReportFonts.FontList.AddUserFont(ft.Name);
            }
         }
      }
   }
}

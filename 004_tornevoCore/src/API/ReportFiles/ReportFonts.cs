/*
 * Keeps one shared table that maps font codes to family names. Codes 0–6 are built-in fonts, and
 * fonts from user .ttf files get codes above 1000. RegisterUserFonts loads the files into
 * Configuration.PrivateFonts and the DevExpress repository, then adds each private family to the
 * table. GetFamily turns a code back into a FontFamily.
 */
using System.Drawing ;
using System.Drawing.Text ;
using DevExpress.Drawing ;
using tornevo.Core.API.Utils ;


namespace tornevo.Core.API.ReportFiles ;

public class ReportFonts {
    public static FontList FontList = new FontList {
        { 0, "Tahoma" },
        { 1, "Segoe UI" },
        { 2, "Arial" },
        { 3, "Verdana" },
        { 4, "Times New Roman" },
        { 5, "Georgia" },
        { 6, "Microsoft Sans Serif" }
    } ;


    public const int ForcedFontKey = -1 ;

    /// <summary>
    /// If no name matches, FirstOrDefault returns a default pair whose Key is 0, so the result is 0
    /// and never null.
    /// </summary>
    public static int? GetCode(string fontname) {
        return FontList.FirstOrDefault(p => p.Value == fontname).Key ;
    }
}

public class FontList : Dictionary<int, string> {
    /// <summary>
    /// Returns -1 without adding anything when the list is empty or already holds that family name.
    /// </summary>
    public int AddUserFont(string familyname) {
        if (Count > 0 && this.All(x => x.Value != familyname)) {
            var index = lastuserfontindex + 1 ;
            Add(index, familyname) ;
            return index ;
        } else {
            return -1 ;
        }
    }

    /// <summary>
    /// Reads the shared ReportFonts.FontList, not this instance. When there are no user fonts, it
    /// returns a pair with Key 0 and a null Value.
    /// </summary>
    public KeyValuePair<int, string> GetFirstUserFont() {
        return ReportFonts.FontList.FirstOrDefault(x => x.Key >= 1000) ;
    }

    public KeyValuePair<int, string>? GetForcedUserFont() {
        var forcedFont = ReportFonts.FontList.FirstOrDefault(x => x.Key == ReportFonts.ForcedFontKey) ;
        // A default pair has Key 0, so matching -1 here shows an entry was actually found.
        return forcedFont.Key == ReportFonts.ForcedFontKey ? forcedFont : null ;
    }

    /// <summary>
    /// Gives at least 1000. With only the built-in codes 0–6 present, the first user font gets
    /// 1000+1=1001.
    /// </summary>
    private int lastuserfontindex => Math.Max(1000, this.Max(x => x.Key)) ;

    public FontFamily GetFamily(int fontcode) {
        var fontkvp = ReportFonts.FontList.FirstOrDefault(x => x.Key == fontcode) ;
        // An unknown code falls back to the list's first entry.
        fontkvp = fontkvp.Value == null ?
            ReportFonts.FontList.First() :
            fontkvp ;

        // Built-in codes are looked up among installed system families. User codes and -1 are
        // looked up among private fonts. Both fall back to GenericSansSerif.
        return fontkvp.Key < 1000 && fontkvp.Key != ReportFonts.ForcedFontKey ?
            FontFamily.Families.FirstOrDefault(x => x.Name == fontkvp.Value) ?? FontFamily.GenericSansSerif :
            Configuration.PrivateFonts.Families.FirstOrDefault(x => x.Name == fontkvp.Value)
            ?? FontFamily.GenericSansSerif ;
    }
}

public class Fonts {
    public static void RegisterUserFont(string filename) {
        Configuration.PrivateFonts.AddFontFile(filename) ;
        DXFontRepository.Instance.AddFont(filename) ;
    }

    public static void RegisterUserFonts(string path) {
        if (Directory.Exists(path)) {
            var files = Directory.GetFiles(path, "*.ttf", SearchOption.AllDirectories) ;
            foreach (var filename in files) {
                RegisterUserFont(filename) ;
            }

            var fonts = Configuration.PrivateFonts.Families ;
            Log.WriteLine(new[] { "Loading " + fonts.Length + " user font families." }.Concat(fonts.Select(f => " - " + f.Name))
                .ToTextLines()) ;

            // This covers every private family, including ones registered earlier. AddUserFont
            // skips any name that is already present.
            foreach (var font in fonts) {
                ReportFonts.FontList.AddUserFont(font.Name) ;
            }
        }
    }
}

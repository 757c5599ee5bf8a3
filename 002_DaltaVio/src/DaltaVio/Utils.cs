/*
 * Static helpers used across the application: logging, enum description lookup, code incrementing,
 * Greek upper-casing, image drawing, RTF-to-text conversion, zip archiving with SharpZipLib, file
 * search and cleanup, dictionary/XML conversion, SMTP email, nine-digit check-digit validation and
 * currency comparison. Logging is the common thread. Exc formats an exception and passes it to
 * WriteLine, which adds a timestamp and newline and ends in Write, the only method that touches
 * the log file. FindTextInFiles and SendEmail report their failures through Exc. A single
 * RichEditDocumentServer is shared by every conversion call. AnimIcon cycles bitmaps on a toolbar
 * item with a timer, and UniqueValuesDictionary rejects duplicate values so keys can be looked up
 * by value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Net.Mail;
using System.Net;
using System.Security.Cryptography;
using System.Xml.Linq;


using DevExpress.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraBars;

namespace DaltaVio
{
    

    public static class Utils
    {
        
        /// <summary>
        /// Shared by every PerformConversion call. Each call loads a new document into it and
        /// replaces the previous one, so its Text reflects only the latest load.
        /// </summary>
        static RichEditDocumentServer server = new RichEditDocumentServer();
        /// <summary>
        /// Maps rich-edit document formats to file extensions without the leading dot, for example
        /// DocumentFormat.OpenXml to "docx".
        /// </summary>
        static Dictionary<DocumentFormat, string> dictF = new Dictionary<DocumentFormat, string>() 
        {
            {DocumentFormat.OpenXml,"docx"},
            {DocumentFormat.Rtf, "rtf"},
            {DocumentFormat.PlainText, "txt"},
            {DocumentFormat.Doc, "doc"},
            {DocumentFormat.ePub, "epub"},
            {DocumentFormat.OpenDocument, "odt"},
            {DocumentFormat.WordML, "xml"},
            {DocumentFormat.Html, "htm"},
            {DocumentFormat.Mht, "mht"},
        };

        /// <summary>
        /// Log files roll over monthly, named by year and month, e.g. tornevo_2024-03.log for any
        /// time in March.
        /// </summary>
        public static string GetFullLogFilename()
        {
            // Uses the application's configured clock and directory, and joins the path with a
            // literal backslash, so it assumes Windows-style paths.
            return tornevo.Core.Configuration.app_dir + @"\" + "tornevo_" + tornevo.Core.Configuration.Now.ToString("yyyy-MM") + ".log";
        }
        /// <summary>
        /// Appends text exactly as given and echoes it to the console. A null filename means the
        /// monthly log file. Any failure, such as a locked file or a missing folder, is caught and
        /// only its message is printed to the console, so callers never receive an exception from
        /// logging.
        /// </summary>
        public static void Write(string text, string filename)
        {
            try
            {
                if (filename == null) filename = GetFullLogFilename();
                // The true argument opens the file in append mode and creates it if absent, so
                // each call adds to the end and never overwrites earlier entries.
                using (StreamWriter sw = new StreamWriter(filename, true))
                {
                    sw.Write(text);
                    sw.Flush();
                    sw.Close();
                }
                // The console echo runs only after the file write succeeded. On failure the text
                // itself is not echoed, only the error message.
                Console.Out.Write(text);
            }
            catch (Exception E)
            {
                Console.Out.WriteLine(E.Message);
            }
        }
        /// <summary>
        /// Writes one timestamped log entry built from the exception's source, message, stack
        /// trace, full inner exception text and target site, each on its own line, with empty
        /// strings in place of nulls. The entry starts with the name GetCurrentMethod returns here,
        /// which is this method's own name. It only logs and does not rethrow.
        /// </summary>
        public static void Exc(Exception exc)
        {
           
                Utils.WriteLine("\n"+MethodBase.GetCurrentMethod().Name +" :: "+  (exc.Source ?? "") + "\n" + (exc.Message ?? "") + "\n" + (exc.StackTrace ?? "") + "\n" + (exc.InnerException !=null ? exc.InnerException.ToString() : "") + "\n" + (exc.TargetSite != null ? exc.TargetSite.ToString() : ""), true); 
            
        }
        /// <summary>
        /// Calls Write with an afterline.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="usetimestamp"></param>
        /// 
        public static void WriteLine(string text, bool usetimestamp = true)
        {
            // The timestamp uses the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) followed by a
            // colon and a space. Casting null to string selects the filename overload, which sends
            // the line to the monthly log.
            Utils.WriteLine((usetimestamp ? tornevo.Core.Configuration.Now.ToString("s") + ": " : "") + text, (string)null);
        }
        /// <summary>
        /// Calls Write with an afterline.
        /// If filename is not given, the normal log file is used.
        /// </summary>
        /// <param name="text"></param>
        /// 
        public static void WriteLine(string text, string filename)
        {
            // Appends a bare \n rather than Environment.NewLine, so log lines end with LF only.
            Utils.Write(text + "\n", filename);
        }
        /// <summary>
        /// Adds an Allow rule giving the World SID full control over the directory, inherited by
        /// files and subfolders. NoPropagateInherit limits that inheritance to the immediate
        /// children, not deeper levels. It always returns true; a missing directory or lack of
        /// rights to change the ACL surfaces as an exception rather than false.
        /// </summary>
        public static bool GrantAccess(string fullPath)
        {
            DirectoryInfo dInfo = new DirectoryInfo(fullPath);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
            dInfo.SetAccessControl(dSecurity);
            return true;
        }
        /// <summary>
        /// Finds the enum member named by item.ToString(), reads its DescriptionAttribute and
        /// returns the translation of that text used as a key; for example ProductsEnum.Sales gives
        /// the key Product_Sales. A member without the attribute, or an undefined value whose
        /// ToString is just a number, leaves an empty array and throws IndexOutOfRangeException.
        /// </summary>
        public static string GetDescription<T>(T item)
        {
            Type genericEnumType = typeof(T);
            MemberInfo[] memberInfo = genericEnumType.GetMember(item.ToString());
            object[] attributes = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
            string key = ((DescriptionAttribute)attributes[0]).Description;

            return tornevo.Core.Translations.S(key);
        }

        /// <summary>
        /// Increments the numeric tail of a code while keeping its text prefix. It scans from the
        /// end for the last character that is neither a digit nor '*', and everything after that
        /// character is the number. "INV007" gives "INV8", since int.Parse drops leading zeros.
        /// "12*3" has no prefix, so the asterisks are removed and "123" gives "124". An empty or
        /// all-asterisk value gives "1". A null value throws on Trim.
        /// </summary>
        public static string CalculateNextIntCode(string value)
        {
            string autonum = "";
            string s = value.Trim();
            int index = -1;
            for (int j = s.Length - 1; j >= 0; j--)
            {
                // Asterisks count as part of the numeric tail while scanning, but only the
                // no-prefix branch strips them.
                if (!Char.IsDigit(s[j]) && s[j] != '*')
                {
                    index = j + 1;
                    break;
                }
            }
            if (index == -1)
            {
                s = s.Replace("*", "");
                if (s == "") s = "0";
                autonum = (int.Parse(s) + 1).ToString();
            }
            else autonum = s.Substring(0, index) + (int.Parse(s.Substring(index)) + 1);
            return autonum;
        }

        /// <summary>
        /// Returns every interface implemented by at least two different types in the array, each
        /// once, in the order first found. This is a union over pairs, not the set shared by all:
        /// if only A and B of {A, B, C} implement IX, IX is still included. An array with fewer
        /// than two distinct types gives an empty result.
        /// </summary>
        public static Type[] GetCommonInterfaces(Type[] types)
        {
            List<Type> list = new List<Type>();
            foreach (Type type1 in types)
            {
                foreach (Type type2 in types)
                {
                    if (type1 != type2)
                    {
                        foreach (Type i1 in type1.GetInterfaces())
                        {
                            foreach (Type i2 in type2.GetInterfaces())
                            {
                                if (i1 == i2 && !list.Contains(i1))
                                {
                                    list.Add(i1);
                                    // Once i1 is added, break skips the rest of type2's
                                    // interfaces, and the Contains check keeps later pairs from
                                    // adding it again.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return list.ToArray();
        }

        public static string ReplaceLastCodeWithAsterisk(string orig)
        {
            return orig;
        }

        /// <summary>
        /// Upper-cases with the current culture, then replaces the seven accented Greek capitals
        /// with their unaccented forms, so "άλφα" becomes "ΑΛΦΑ" instead of "ΆΛΦΑ". Letters with
        /// dialytika stay as ToUpper produced them. As an extension method, it throws on a null
        /// string.
        /// </summary>
        public static string ToUpper2(this string s)
        {
            return s.ToUpper().Replace("Ά", "Α"). //alpha
            Replace("Ό", "Ο"). //omicron
            Replace("Ί", "Ι"). //iota
            Replace("Ύ", "Υ"). //upsilon
            Replace("Ώ", "Ω"). //omega
            Replace("Ή", "Η"). //eta
            Replace("Έ", "Ε"); //epsilon
        }

        /// <summary>
        /// The MemoryStream is left open because a GDI+ Bitmap created from a stream needs that
        /// stream for the bitmap's whole lifetime.
        /// </summary>
        public static Bitmap GetImageFromBytes(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(bytes, 0, bytes.Length);
            return new Bitmap(ms);
        }
        /// <summary>
        /// Returns a new bitmap the size of img, with img drawn unscaled and icon drawn at its
        /// natural size in the bottom-right corner. A 64x64 image with a 16x16 icon puts the icon
        /// at (48, 48). An icon larger than img gets negative coordinates and is clipped. Neither
        /// input is modified.
        /// </summary>
        public static Image AddIconOnImage(Image img, Image icon)
        {
            Image bitmap = new Bitmap(img.Width, img.Height);
            using (Graphics graph = Graphics.FromImage(bitmap))
            {
                graph.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graph.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                graph.DrawImage(icon, bitmap.Width - icon.Width, bitmap.Height - icon.Height);
                graph.Save();
            }
            return bitmap;
        }



        /// <summary>
        /// Rewinds to position 0 before reading, so the whole content is returned wherever writing
        /// stopped. Disposing the StreamReader also disposes m, so the stream cannot be used after
        /// this call. A null stream gives an empty string.
        /// </summary>
        public static string MemoryStreamToString(MemoryStream m, Encoding enc)
        {
            if (m != null)
            {
                m.Flush();
                m.Position = 0;
                using (System.IO.StreamReader sr = new StreamReader(m, enc))
                {
                    return sr.ReadToEnd();
                }
            }
            else return "";
        }
        /// <summary>
        /// Draws b rotated by angle degrees (clockwise in GDI+ coordinates) about its centre onto a
        /// new canvas of the same width and height. Corners that rotate outside the canvas are cut
        /// off, and uncovered areas stay transparent.
        /// </summary>
        public static Bitmap rotateImage(Bitmap b, float angle)
        {
            Bitmap bmp = new Bitmap(b.Width, b.Height);
            using (Graphics graph = Graphics.FromImage(bmp))

            {
                // Move the origin to the center of the image
                graph.TranslateTransform(b.Width / 2f, b.Height / 2f);
                // Rotate the dest image
                graph.RotateTransform(angle);
                // Move the origin back to the corner
                graph.TranslateTransform(-(float)b.Width / 2, -(float)b.Height / 2);
                graph.DrawImage(b, new Point(0, 0));
            }
            return bmp;
        }
        /// <summary>
        /// Reads the file line by line and stops at the first line containing text, compared
        /// ordinally and case-sensitively. Because matching is per line, text containing a line
        /// break never matches.
        /// </summary>
        public static bool SearchInFile(String sfile, String text)
        {
            String line;
            using (StreamReader sR = new StreamReader(sfile))
            {
                while ((line = sR.ReadLine()) != null)
                {
                    if (line.Contains(text))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static string PerformRtfToPlainConversion(string sourcestring)
        {
            return PerformConversion(sourcestring, DocumentFormat.Rtf, DocumentFormat.PlainText);
        }

        /// <summary>
        /// Encodes sourcestring with the system default encoding, loads it into the shared server
        /// as sourceFormat, and returns the server's Text, which is the document's plain-text
        /// content.
        /// </summary>
        public static string PerformConversion(string sourcestring, DocumentFormat sourceFormat, DocumentFormat destFormat)
        {
            MemoryStream m = new MemoryStream(Encoding.Default.GetBytes(sourcestring));
            MemoryStream m1;
            // Load a document using the LoadDocument method.

            server.LoadDocument(m, sourceFormat);

            return server.Text;
        }

        /// <summary>
        /// FileInfo.Extension includes the dot and the comparison is case-sensitive, so
        /// "report.PDF" with ".pdf" becomes "report.pdf". An extension passed without a dot never
        /// equals FileInfo.Extension, so the name is always rewritten; Path.ChangeExtension adds
        /// the dot, so the final name is the same.
        /// </summary>
        public static string EnsureFilename(string filename, string extension)
        {
            FileInfo f = new FileInfo(filename);
            if (f.Extension != extension)
            {
                filename = Path.ChangeExtension(filename, extension);
            }
            return filename;
        }

        //------------------------------------
        //file=source, target=destination
        //------------------------------------
        //http://www.icsharpcode.net/TechNotes/SharpZipLib.pdf
        public static void CompressFile(this Stream target, string filename)
        {
            // Wraps the single name in an array so both overloads share one code path.
            CompressFile(target, new string[] { filename });
        }
        //http://www.icsharpcode.net/TechNotes/SharpZipLib.pdf
        public static void CompressFile(this Stream target, string[] filenames)
        {
            // Each file becomes one entry named by its file name alone, so the folder structure is
            // not kept in the archive.
            using (ZipOutputStream s = new ZipOutputStream(target))
            {
                foreach (string filename in filenames)
                {
                    FileInfo fi = new FileInfo(filename);

                    String entryName = Path.GetFileName(filename);
                    // Removes drive from name and fixes slash direction
                    entryName = ZipEntry.CleanName(entryName);

                    ZipEntry newEntry = new ZipEntry(entryName);
                    newEntry.DateTime = fi.LastWriteTime; // Note the zip format stores 2 second granularity
                    newEntry.Size = fi.Length;

                    s.PutNextEntry(newEntry);

                    byte[] buffer = new byte[4096];

                    using (FileStream streamReader = File.OpenRead(filename))
                    {
                        // Using a fixed size buffer here makes no noticeable difference for output
                        // but keeps a lid on memory usage.
                        StreamUtils.Copy(streamReader, s, buffer);
                    }
                    // CloseEntry finishes the current entry before PutNextEntry opens the next.
                    s.CloseEntry();
                }
            }
        }
        //http://www.icsharpcode.net/TechNotes/SharpZipLib.pdf
        public static void CompressDirectory(this Stream target, string sourcePath, Function<bool, string> excludeFromCompression = null)
        {
            // Entry names are made relative to the parent of sourcePath, so the archive keeps the
            // source folder as its top level. For example, sourcePath C:\data\logs gives basePath
            // C:\data and pos 7, so C:\data\logs\a.txt is stored as \logs\a.txt. For a drive root,
            // GetDirectoryName returns null and pos becomes the root's length.
            sourcePath = Path.GetFullPath(sourcePath);
            string basePath = Path.GetDirectoryName(sourcePath);
            int pos = string.IsNullOrEmpty(basePath) ? Path.GetPathRoot(sourcePath).Length : basePath.Length;

            var filenames = new List<string>();
            // Folders are listed first, each with a trailing backslash, so each gets its own entry
            // and empty folders stay in the archive. The exclusion callback also sees that
            // trailing backslash.
            filenames.AddRange(Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories).Select(d => d + @"\"));
            filenames.AddRange(Directory.GetFiles(sourcePath, "*", SearchOption.AllDirectories));
            // "Using" statements insure the stream is properly closed.
            using (ZipOutputStream ZipWriter = new ZipOutputStream(target))
            {
                ZipWriter.SetLevel(9); // 0-9, 9 being the highest compression

                foreach (string f in filenames)
                {
                    // Don't include files that are in the exclude folders collection
                    if (excludeFromCompression != null && excludeFromCompression(f))
                    {
                        continue;
                    }

                    // The entry is opened before the folder check, so folder entries are written
                    // with no data.
                    ZipWriter.PutNextEntry(new ZipEntry(f.Substring(pos)));
                    if (f.EndsWith("\\")) //basically it's a directory, not a file.
                    {
                        continue;
                    }
                    byte[] buffer = new byte[2048];

                    using (FileStream fileStream = File.OpenRead(f))
                    {
                        int bytesRead;
                        // Copies in 2 KB chunks until Read returns 0.
                        while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            ZipWriter.Write(buffer, 0, bytesRead);
                        }
                    }
                }
                // Finalize the Zip File.
                ZipWriter.Finish();
            }
        }

        /// <summary>
        /// Searches only *.txt files inside the subfolders of sDir, not files directly in sDir.
        /// With recursive, each subfolder's own subfolders are searched too. Any exception, such as
        /// an access-denied folder, is logged through Exc and the matches found so far are
        /// returned. A nested call catches its own errors, so one unreadable branch does not stop
        /// its siblings.
        /// </summary>
        public static FileInfo[] FindTextInFiles(string sDir, string text, bool recursive)
        {
            List<FileInfo> list = new List<FileInfo>();
            try
            {
                foreach (string d in Directory.GetDirectories(sDir))
                {
                    foreach (var s in Directory.GetFiles(d, "*.txt"))
                    {
                        if (SearchInFile(s, text))
                        {
                            list.Add(new FileInfo(s));
                        }
                    }
                    if (recursive) list.AddRange(FindTextInFiles(d, text, recursive));
                }
            }
            catch (Exception E)
            {
                Exc(E);
            }
            return list.ToArray();
        }

        //http://stackoverflow.com/questions/20947952/how-to-delete-all-files-recursively-from-all-the-subdirectories-except-some-dir
        internal static void DeleteAllWithExtension(string path, string ext)
        {
            var dir_info = new DirectoryInfo(path);
            // Only the top folder is searched. The Where keeps only exact, case-sensitive
            // extension matches, because a three-letter pattern such as *.txt also returns longer
            // extensions such as .txtx.
            var files = dir_info.GetFiles("*." + ext).Where(p => p.Extension == "." + ext).ToArray();
            foreach (FileInfo file in files)
            {
                try
                {
                    // Resetting the attributes clears read-only so those files can be deleted. Any
                    // file that still fails is skipped silently.
                    file.Attributes = FileAttributes.Normal;
                    File.Delete(file.FullName);
                }
                catch { }
            }
        }

        internal static XElement DictToXml(Dictionary<string, string> dict)
        {
            // Each key becomes an element name under root with the value as its text, so {"a":"1"}
            // gives <root><a>1</a></root>. Keys that are not valid XML names throw XmlException.
            XElement xml = new XElement("root", from kv in dict select new XElement(kv.Key, kv.Value));
            return xml;
        }

        /// <summary>
        /// Sends one plain message over SMTP on port 587 with SSL, authenticating with the sender
        /// address and frompassword. Every path in attachments is attached as a file. Any failure,
        /// including a bad address, an unreadable attachment or a null attachments array, is logged
        /// through Exc and then thrown again to the caller.
        /// </summary>
        public static void SendEmail(string from, string fromname, string to, string toname, string[] attachments, string subject, string body, string frompassword)
        {
            try
            {
                MailAddress fromaddr = new MailAddress(from, fromname);
                MailAddress toaddr = new MailAddress(to, toname);
                SmtpClient client = new SmtpClient();
                client.Port = 587;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.UseDefaultCredentials = false;
                client.Credentials = new NetworkCredential(fromaddr.Address, frompassword);
                client.Host = "smtp.gmail.com";
                client.EnableSsl = true;

                // Disposing the message also disposes its attachments, which releases the attached
                // files.
                using (MailMessage message = new MailMessage(fromaddr, toaddr))
                {
                    message.Subject = subject;
                    message.Body = body;

                    foreach (var a in attachments)
                    {
                        var attachment = new Attachment(a);
                        message.Attachments.Add(attachment);
                    }
                    client.Send(message);
                }
            }
            catch (Exception exc)
            {
                Exc(exc);
                throw exc;
            }
        }

       

        /// <summary>
        /// True when param1 has no character outside 0-9. An empty string therefore counts as a
        /// number, while signs, decimal points and spaces do not.
        /// </summary>
        public static bool isNumber(string param1)
        {
            Regex NonNumber = new Regex(@"[^0-9]"); //the ^ symbol means not
            return !NonNumber.IsMatch(param1);
        }

        /// <summary>
        /// Accepts exactly nine digits after trimming. The first eight are weighted 256, 128 and so
        /// on down to 2, and the sum mod 11 mod 10 must equal the ninth digit. "000000012" gives 2,
        /// check digit 2, valid. "000001010" gives 8 + 2 = 10, and 10 mod 11 mod 10 = 0, valid. All
        /// zeros also pass the checksum, so allowallzero alone decides whether "000000000" is
        /// accepted.
        /// </summary>
        public static bool Validate_AFM(string number, bool allowallzero)
        {
            number = number.Trim();
            //tests if the whole number is numeric
            Regex check = new Regex(@"^[0-9]+$");
            Match m = check.Match(number);
            if (number.Length != 9 || !m.Success)
            { //if the length is not exactly 9 digits return false
                return false;
            } else if (!allowallzero && int.Parse(number) == 0) return false;
            else
            {
                //check control digit
                //proofs the check digit by weight
                int test = 256 * int.Parse(number[0].ToString()) + 128 * int.Parse(number[1].ToString()) +
                    64 * int.Parse(number[2].ToString()) + 32 * int.Parse(number[3].ToString()) +
                    16 * int.Parse(number[4].ToString()) + 8 * int.Parse(number[5].ToString()) +
                    4 * int.Parse(number[6].ToString()) + 2 * int.Parse(number[7].ToString());
                try
                {
                    //Checks the last digit of the control sum converted to int
                    if (!(test % 11 % 10 == int.Parse(number[8].ToString())))
                        return false;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Replaces every # in p, not just the first. If p starts with #, each # becomes the
        /// Resource1.Creation text, a space and glue. Otherwise each # becomes a space and glue, so
        /// with glue "X", "A#B" becomes "A XB".
        /// </summary>
        internal static string PrepareInvoiceGen(string p, string glue = "")
        {
            if (p.StartsWith("#"))
            {
                p = p.Replace("#", Resource1.Creation + " " + glue);
            }
            else
            {
                p = p.Replace("#", " " + glue);
            }
            return p;
        }

        /// <summary>
        /// Treats two amounts as equal when they differ by less than half of the smallest currency
        /// unit. Without numberofdecimaldigits, the current UI culture's currency digits are used.
        /// With 2 digits, epsilon = 0.01 / 2 = 0.005, so 1.004 and 1.000 are equal but 1.005 and
        /// 1.000 are not. Math.Round clears binary noise from Math.Pow before halving. A negative
        /// digit count makes Math.Round throw.
        /// </summary>
        internal static bool CompareCurrencyValues(decimal v1, decimal v2, int? numberofdecimaldigits = null)
        {
            if (numberofdecimaldigits == null)
            {
                numberofdecimaldigits = System.Threading.Thread.CurrentThread.CurrentUICulture.NumberFormat.CurrencyDecimalDigits;
            }
            decimal epsilon = Math.Round((decimal)Math.Pow(10, ((int)numberofdecimaldigits) * -1), ((int)numberofdecimaldigits)) / 2;
            if (Math.Abs(v1 - v2) < epsilon)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Returns the 32-character lowercase hex MD5 of the file's bytes, reading the file as a
        /// stream rather than loading it whole.
        /// </summary>
        internal static string MD5File(string filename)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(filename))
                {
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
                }
            }
        }

        /// <summary>
        /// Reverses DictToXml: each direct child element's name becomes a key and its text the
        /// value. Names keep any namespace in {uri}local form. A repeated element name throws
        /// ArgumentException. A child with nested elements yields their concatenated text.
        /// </summary>
        internal static Dictionary<string, string> XmlToDict(XElement el)
        {
            return el.Elements().ToDictionary<XElement, string, string>(key => key.Name.ToString(), val => val.Value);
        }

        /// <summary>
        /// Returns the whole file as bytes, or null when the name is empty or the file does not
        /// exist. A file longer than int range makes Convert.ToInt32 throw OverflowException.
        /// </summary>
        internal static byte[] GetBytesFromImageFile(string imagefilename)
        {

            if (!String.IsNullOrEmpty(imagefilename) && File.Exists(imagefilename))
            {
                System.IO.FileInfo fInfo = new System.IO.FileInfo(imagefilename);
                long numBytes = fInfo.Length;
                byte[] data = new byte[Convert.ToInt32(numBytes)];
 

                using (FileStream fStream = new System.IO.FileStream(imagefilename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    int bytesRead = fStream.Read(data, 0, Convert.ToInt32(numBytes));
                   
                }
                return data;
            } else return null;
        }


        /// <summary>
        /// Replaces each run of characters invalid in file names with one underscore. A trailing
        /// run of dots, together with any invalid characters just before it, also becomes one
        /// underscore. So "a:b?.txt" gives "a_b_.txt" and "report..." gives "report_".
        /// </summary>
        internal static string MakeValidFileName(string name)
        {
            string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            string invalidReStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);
            return Regex.Replace(name, invalidReStr, "_");
        }


        /// <summary>
        /// Rewraps each line so no output line holds more than ten space-separated words; a 25-word
        /// line becomes lines of 10, 10 and 5 words. Every word is followed by a space and every
        /// original line by Environment.NewLine, so the result always ends with a line break.
        /// Consecutive spaces produce empty words, which still count toward the ten.
        /// </summary>
        internal static string SanitizeDialogMessage(string mess)
        {
            StringBuilder si = new StringBuilder();
            foreach (string s in mess.Split(new string[] { Environment.NewLine }, StringSplitOptions.None))
            {
                string[] ss = s.Split(new char[] { ' ' });
                int i;
                for (i = 0; i < ss.Length; i++)
                {
                    if (i != 0 && i % 10 == 0)
                    {
                        si.Append(Environment.NewLine);
                    }
                    si.Append(ss[i] + " ");
                }
                si.Append(Environment.NewLine);
            }

            return si.ToString();
        }

        /// <summary>
        /// Cycles the bar item's EditValue through Bitmaps every 250 ms using a
        /// System.Timers.Timer. Elapsed runs on a thread-pool thread, so each change goes through
        /// MetaData.SafeControlInvoke with the control given to the constructor. Call
        /// AnimIconsBegin to start and AnimIconsEnd to stop; stopping leaves the last frame shown
        /// in place.
        /// </summary>
        public class AnimIcon
        {
            System.Timers.Timer timer = null;
            BarEditItem timerbei = null;
            Control InvokeControl = null;
            System.Drawing.Bitmap[] Bitmaps = null;
            public AnimIcon(Control invokeControl, BarEditItem bei, System.Drawing.Bitmap[] bitmaps)
            {
                Bitmaps = bitmaps;
                InvokeControl = invokeControl;
                timerbei = bei;
            }

            internal void AnimIconsBegin()
            {
                MetaData.SafeControlInvoke(InvokeControl, new MethodInvoker(delegate
                {
                    timerbei.EditValue = Bitmaps[0];
                }
                ));
                // Frame 0 is set before the timer starts and timeri begins at -1, so the first
                // tick shows frame 0 again. With three bitmaps the sequence is 0, 0, 1, 2, 0, 1,
                // 2.
                timer = new System.Timers.Timer();
                timer.Interval=250;
                timer.Elapsed += timer_Elapsed;
                timer.Start();
            }

            /// <summary>
            /// Index of the frame shown by the latest tick; it wraps to 0 on reaching
            /// Bitmaps.Length.
            /// </summary>
            int timeri = -1;
            void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
                timeri++;
                if (timeri == Bitmaps.Length)
                {
                    timeri = 0;
                }
                MetaData.SafeControlInvoke(InvokeControl, new MethodInvoker(delegate
                {
                    timerbei.EditValue = Bitmaps[timeri];
                }));
            }

            internal void AnimIconsEnd(BarEditItem bei)
            {
                if (timer != null) timer.Stop();
            }
        }
    }
    /// <summary>
    /// Dictionary that also keeps a value-to-key map, so a key can be found from its value. Add
    /// rejects a value already present by throwing ArgumentException before either map changes. A
    /// duplicate key makes base.Add throw, also before the inverse map is touched.
    /// </summary>
    public class UniqueValuesDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {

        Dictionary<TValue, TKey> inverted = new Dictionary<TValue, TKey>();

        public void Add(TKey key, TValue value)
        {
            if (Values.Count > 0)
            {
                bool alreadyContainsValue = inverted.ContainsKey(value);
                if (alreadyContainsValue)
                {
                    throw new ArgumentException("An element with the same value already exists.");
                }
            }
            base.Add(key, value);
            inverted.Add(value, key);
        }

        /// <summary>
        /// Throws KeyNotFoundException when no entry added through Add has that value.
        /// </summary>
        public TKey GetKeyFromValue(TValue value)
        {
            return inverted[value];
        }

        /// <summary>
        /// Returns null for null input. When V is string, or K is a value type or string and V is a
        /// value type, entries are copied one by one into a new dictionary, which shares any
        /// reference values. Otherwise the dictionary is round-tripped through BinaryFormatter,
        /// giving a deep copy that requires every key and value type to be serializable.
        /// </summary>
        public static Dictionary<K, V> CloneDictionary<K, V>(Dictionary<K, V> dict)
        {
            Dictionary<K, V> cloned = null;
            if (dict != null)
            {
                if ((typeof(K).IsValueType || typeof(K) == typeof(string)) && typeof(V).IsValueType || typeof(V) == typeof(string))
                {
                    cloned = new Dictionary<K, V>();
                    foreach (KeyValuePair<K, V> pair in dict)
                    {
                        cloned[pair.Key] = pair.Value;
                    }
                }
                else
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    MemoryStream stream = new MemoryStream();
                    formatter.Serialize(stream, dict);
                    stream.Position = 0;
                    cloned = (Dictionary<K, V>)formatter.Deserialize(stream);
                }
            }
            return cloned;
        }
    }
}

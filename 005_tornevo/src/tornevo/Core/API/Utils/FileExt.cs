namespace tornevo.Core.API.Utils
{
    using tornevo.Core.ORM.Model.Attributes;

    /// <summary>
    /// Enumeration of file extensions supported or commonly used.
    /// </summary>
    public enum FileExt
    {
        #region none
        /// <summary>
        /// Indicates that no file extension is specified.
        /// </summary>
        [File("None", "none", "")]
        none = -1,
        #endregion

        #region JSON
        /// <summary>
        /// File extension for JSON files with MIME type application/json.
        /// </summary>
        [File("JSON", ".json", "application/json")]
        json,
        #endregion

        #region Log file
        /// <summary>
        /// File extension for log files with MIME type text/plain.
        /// </summary>
        [File("LOG", ".log", "text/plain")]
        log,
        #endregion

        #region text
        /// <summary>
        /// File extension for plain text files with MIME type text/plain.
        /// </summary>
        [File("Text", ".txt", "text/plain")]
        txt,
        #endregion

        #region zip
        /// <summary>
        /// File extension for zip archive files with MIME type application/zip.
        /// </summary>
        [File("ZIP", ".zip", "application/zip")]
        zip,
        #endregion

        #region gz
        /// <summary>
        /// File extension for GZIP compressed files with MIME type application/gz.
        /// </summary>
        [File("GZ", ".gz", "application/gz")]
        gz,
        #endregion

        #region pdf
        /// <summary>
        /// File extension for PDF files with MIME type application/pdf.
        /// </summary>
        [File("PDF", ".pdf", "application/pdf")]
        pdf,
        #endregion

        #region png
        /// <summary>
        /// File extension for PNG images with MIME type image/png.
        /// </summary>
        [ImageFile("PNG Image", ".png", "image/png")]
        png,
        #endregion

        #region jpg
        /// <summary>
        /// File extension for JPG images with MIME type image/jpeg.
        /// </summary>
        [ImageFile("JPG Image", ".jpg", "image/jpeg")]
        jpg,
        #endregion

        #region jpeg
        /// <summary>
        /// File extension for JPEG images with MIME type image/jpeg (alternate of JPG).
        /// </summary>
        [ImageFile("JPEG Image", ".jpeg", "image/jpeg")]
        jpeg,
        #endregion

        #region bmp
        /// <summary>
        /// File extension for Bitmap (BMP) images with MIME type image/bmp.
        /// </summary>
        [ImageFile("BMP Image", ".bmp", "image/bmp")]
        bmp,
        #endregion

        #region gif
        /// <summary>
        /// File extension for GIF images with MIME type image/gif.
        /// </summary>
        [ImageFile("GIF Image", ".gif", "image/gif")]
        gif,
        #endregion

        #region xml
        /// <summary>
        /// File extension for XML files with MIME type application/xml.
        /// </summary>
        [File("XML", ".xml", "application/xml")]
        xml,
        #endregion

        #region html
        /// <summary>
        /// File extension for HTML files with MIME type text/html.
        /// </summary>
        [File("Html", ".html", "text/html")]
        html,
        #endregion

        #region markdown
        /// <summary>
        /// File extension for Markdown files with MIME type text/markdown.
        /// </summary>
        [File("Markdown", ".md", "text/markdown")]
        md,
        #endregion

        #region PEM
        /// <summary>
        /// File extension for PEM files with MIME type text/pem.
        /// </summary>
        [File("PEM", ".pem", "text/pem")]
        pem,
        #endregion

        #region csv
        /// <summary>
        /// File extension for CSV files with MIME type text/csv.
        /// </summary>
        [File("CSV", ".csv", "text/csv")]
        csv,
        #endregion

        #region sql
        /// <summary>
        /// File extension for SQL script files with MIME type application/sql.
        /// </summary>
        [File("SQL script", ".sql", "application/sql")]
        sql,
        #endregion

        #region sdf
        /// <summary>
        /// File extension for SQL Server Compact database files with MIME type application/sdf.
        /// </summary>
        [File("SQLCE database", ".sdf", "application/sdf")]
        sdf,
        #endregion

        #region AnyImage
        /// <summary>
        /// Represents any image file type.
        /// </summary>
        [ImageFile("Any Image", "any image", "")]
        AnyImage = 100,
        #endregion
    }
}

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// A text together with the format it was recognised as (JSON or XML, null when neither) and
    /// the object it deserialized to (TextUtils.GetFormatType).
    /// </summary>
    public class SerializationInfo
    {
        public SerializationInfo(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public TextFormatEnum? Format { get; set; }

        public object DeserializedObject { get; set; }

        /// <summary>
        /// Replaces the text with its canonical form (for JSON or XML); other text stays as it is.
        /// </summary>
        public void Canonicalize()
        {
            if (Format == null || Text == null)
                return;
            var res = TextUtils.CanonicalizeText(Text, true, Format);
            if (res.Finished && res.Object?.Message != null)
                Text = res.Object.Message;
        }
    }
}

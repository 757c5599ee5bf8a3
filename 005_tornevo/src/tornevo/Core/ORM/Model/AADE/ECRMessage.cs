/*
 * Builds text messages for a payment terminal, sends them over a TCP client and parses the
 * replies. A message is a header (direction, variant and version descriptions) followed by a body:
 * a type letter and fields joined by "/", each field being an optional letter plus subfields
 * joined by ":". Compile encodes this as ASCII behind a two-byte prefix of zero and the length.
 * Call sends, receives, closes and, when all of that finished, passes the received text to
 * ParseResponse, which each message subclass extends to read its own reply fields. Replies whose
 * type letter is 'E' are turned into a ResponseError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using tornevo.Core.API.Utils;
using ArrayExtensions;

namespace tornevo.Core.ORM.Model.AADE
{
    /// <summary>
    /// Compile writes the direction, the variant and the version in that order; Sender is kept but
    /// never written.
    /// </summary>
    public class ECRMessageHeader : IECRMessagePart
    {
        public ECRMessageHeader(DirectionIndicator direction = DirectionIndicator.ECRtoEFTPOS,
            ProtocolVariant variant = ProtocolVariant.Default, string version = null, string sender = null)
        {
            // A null version becomes "10", so Compile has a version to append even when the caller
            // gives none.
            version = version ?? "10";
            Direction = direction;
            Variant = variant;
            Version = version;
            Sender = sender;
        }

        public DirectionIndicator Direction { get; }
        public ProtocolVariant Variant { get; }
        public string Version { get; }
        public string Sender { get; }

        public string Compile()
        {
            var sb = new StringBuilder();
            sb.Append(Direction.GetAttrDesc());
            sb.Append(Variant.GetAttrDesc());
            sb.Append(Version);
            return sb.ToString();
        }

        /// <summary>
        /// Cuts a nine-character reply header into pieces of 2, 3, 2 and 2 characters, matching the
        /// Shift(9) in ECRMessageBase.ParseResponse. The three-character piece is stored as Sender,
        /// and the two characters after it select the ProtocolVariant by its description. The first
        /// two characters are not passed on, so the parsed header keeps the default Direction.
        /// </summary>
        internal static ECRMessageHeader ParseResponse(string header)
        {
            (var direction, header) = header.Shift(2);
            (var variant, header) = header.Shift(3);
            (var length, header) = header.Shift(2);
            (var version, header) = header.Shift(2);
            var variantenum = EnumUtils.GetByDesc<ProtocolVariant>(length);
            var o = new ECRMessageHeader(variant: variantenum, sender: variant, version: version);
            return o;
        }

    }

    /// <summary>
    /// Holds a type letter and its fields; subclasses read reply fields through GetByLetter.
    /// </summary>
    public class ECRMessageBody : IECRMessagePart
    {
        /// <summary>
        /// Key that CreateSessionKeyEncr passes to the MAC.
        /// </summary>
        protected string TestMasterKey = "ABCDEF01234567899876543210ABCDEF";

        public ECRMessageBody(char messagetype, params ECRMessageField[] fields)
        {
            this.Messagetype = messagetype;
            this.Fields = fields;
        }

        public char Messagetype { get; }
        public ECRMessageField[] Fields { get; }
        public bool UseSessionKeyEncr { get; set; }

        /// <summary>
        /// Joins the type letter and the compiled fields with "/". When UseSessionKeyEncr is set,
        /// the MAC of that joined text is computed and its first eight characters are added as a
        /// final "Q" field; if the MAC result is not finished, the body goes out without it.
        /// Example: 'A' with fields "S1" and "F2" gives "A/S1/F2", which then becomes "A/S1/F2/Q"
        /// followed by eight MAC characters.
        /// </summary>
        public string Compile()
        {
            var parts = new List<string>();
            parts.Add(this.Messagetype.ToString());
            parts.AddRange(Fields.Select(x => x.Compile()));
            string msg = parts.ToText("/");

            if (UseSessionKeyEncr)
            {
                var r = CreateSessionKeyEncr(msg);
                if (r.Finished) parts.Add("Q" + r.Object.Substring(0, 8));
            }
            return parts.ToText("/");
        }

        /// <summary>
        /// Returns the first field with the given letter, or null if there is none; a field parsed
        /// without a letter never matches.
        /// </summary>
        public ECRMessageField GetByLetter(char letter) =>
            Fields.FirstOrDefault(x => (int?)x.Letter == letter);

        /// <summary>
        /// Computes the MAC of the given text with TestMasterKey through Crypto.CreateTDESMAC and
        /// returns that result unchanged.
        /// </summary>
        public Result<string> CreateSessionKeyEncr(string msgtoencr)
        {
            var r = new Result<string>();
            var rmac = Crypto.CreateTDESMAC(msgtoencr, TestMasterKey);
            return rmac;
        }
    }

    public class ECRMessageField : IECRMessagePart
    {
        /// <summary>
        /// Builds a field with no letter. A plain string argument binds to this overload because a
        /// string cannot convert to char?.
        /// </summary>
        public ECRMessageField(params string[] subfields) : this(null, subfields)
        {
        }

        /// <summary>
        /// Each subfield argument is split on ":" and the pieces are flattened, so ("978:2") and
        /// ("978", "2") give the same two subfields. Compile joins them back with ":", so the text
        /// passes through unchanged.
        /// </summary>
        public ECRMessageField(char? letter = null, params string[] subfields)
        {
            this.Letter = letter;
            this.Subfields = subfields.SelectMany(x => x.Split(":")).ToArray();
        }

        public char? Letter { get; }
        public string[] Subfields { get; }
        public string One => Subfields.FirstOrDefault();

        public string Compile()
        {
            // A null Letter adds nothing, so a field without a letter compiles to its subfields
            // alone. Slashes inside subfields are written as they are, which lets one field carry
            // several body fields (see ECRMessageSale).
            return $"{Letter}{Subfields?.Select(x => x).ToText(":")}";
        }

        /// <summary>
        /// Takes the first character as Letter when it is a letter and splits the rest on ":". For
        /// example, "D1:2:3" gives Letter 'D' and subfields "1", "2", "3", while "05" gets no
        /// letter and one subfield, "05".
        /// </summary>
        internal static ECRMessageField ParseResponse(string text)
        {
            char? letter = null;
            var firstchar = text[0];
            if (Char.IsLetter(firstchar))
            {
                letter = firstchar;
                text = text.Substring(1);
            }
            var o = new ECRMessageField(letter, text);
            return o;
        }
    }

    public class ECRMessageBase
    {
        /// <summary>
        /// The same encoding produces the bytes that are sent and the text shown by
        /// MessageFinalHex.
        /// </summary>
        public System.Text.Encoding Encoding = System.Text.Encoding.ASCII;
        public string SessionKeyEncr = null;

        public ECRMessageBase(ProtocolVariant variant, ECRMessageBody body)
        {
            this.Header = new ECRMessageHeader(variant: variant);
            this.Body = body;
        }

        public ECRMessageBase(ECRMessageBody body = null, ECRMessageHeader header = null)
        {
            this.Header = header ?? new ECRMessageHeader();
            this.Body = body;
        }

        public ECRMessageHeader Header { get; protected set; }
        public ECRMessageBody Body { get; protected set; }
        public string Message { get; set; }
        public int MessageSize { get; private set; }
        public byte[] MessageFinal { get; private set; }
        /// <summary>
        /// Hex of Message, which is the text without the two-byte prefix; Compile sets Message, so
        /// this shows the last compiled message.
        /// </summary>
        public string MessageFinalHex => TextUtils.ToHexString(Encoding, Message).Item1;

        /// <summary>
        /// The two prefix bytes are a zero and the byte count of header plus body; a 40-byte
        /// message, for example, goes out as 0x00, 0x28 and then the 40 bytes. Convert.ToByte
        /// throws OverflowException for counts above 255, so longer messages cannot be compiled.
        /// Each call updates MessageSize and MessageFinal.
        /// </summary>
        public byte[] Compile()
        {
            var header = this.Header.Compile();
            var body = this.Body.Compile();
            this.Message = header + body;
            var bytes = Encoding.GetBytes(this.Message).ToList();
            this.MessageSize = bytes.Count;
            bytes.InsertRange(0, new byte[] { Convert.ToByte(0), Convert.ToByte(this.MessageSize) });
            this.MessageFinal = bytes.ToArray();
            return (bytes.ToArray());
        }

        /// <summary>
        /// Compiles again on every call, so changes made to the header or body before sending are
        /// included.
        /// </summary>
        public ECRResult Send(TcpClientAsync client)
        {
            var data = this.Compile();
            Configuration.Out.ShowInfo(new[] { "Sending message:", this.Message, "(hex):", this.MessageFinalHex }.ToTextLines(), OutChoices.OK, null, true);
            var r = client.Send(data);
            return r;
        }

        /// <summary>
        /// Sends and then receives one message, but only if client.Connected is a finished result;
        /// subclasses override this to receive more.
        /// </summary>
        public virtual ECRResult CallBeforeClose(TcpClientAsync client)
        {
            return Chain(client.Connected, () => this.Send(client), () => client.Receive());
        }

        public ECRResult Call(TcpClientAsync client)
        {
            // The answer is the received message; closing the socket afterwards gives no object.
            var received = this.CallBeforeClose(client);
            var r = Chain(received, () => client.EnsureClose());
            // Parsing runs only when the exchange and the close both finished and some text was
            // received; if the close fails, its result is returned instead of the received one.
            if (r.Finished && received.Object != null) this.ParseResponse(received.Object);
            return r.Finished ? received : r;
        }

        /// <summary>
        /// Parsed header and body of the last reply, filled in by ParseResponse.
        /// </summary>
        protected virtual ECRMessageResponse ResponseCommon { get; set; }
        /// <summary>
        /// Set only when a reply has type letter 'E'; a later reply that is not an error does not
        /// clear it.
        /// </summary>
        internal ECRMessageResponseError ResponseError { get; private set; }

        /// <summary>
        /// The first nine characters are the header. The rest is split on "/": the first character
        /// of the first piece is the type letter, and every later piece becomes a field. Example:
        /// the body "E/05" gives letter 'E' and one field without a letter whose first subfield,
        /// "05", is the error code.
        /// </summary>
        protected virtual void ParseResponse(string message)
        {
            (var header, var body) = message.Shift(9);
            var headerparsed = ECRMessageHeader.ParseResponse(header);
            var b = body.Split("/");
            var letter = b.FirstOrDefault()[0];
            ECRMessageField[] fields = b.Skip(1).Select(x => ECRMessageField.ParseResponse(x)).ToArray();
            var bodyparsed = new ECRMessageBody(letter, fields);
            this.ResponseCommon = new ECRMessageResponse();
            this.ResponseCommon.Body = bodyparsed;
            this.ResponseCommon.Header = headerparsed;

            if (letter == 'E')
            {
                var errorcode = fields[0].One;
                this.ResponseError = new ECRMessageResponseError(errorcode);
            }
        }

        /// <summary>
        /// Runs the steps in turn while each result is finished (as Result.Then does): the first
        /// unfinished result, or a missing one, stops the chain and its items are handed on; an
        /// exception of a step becomes an error result.
        /// </summary>
        protected static ECRResult Chain(ECRResult first, params Func<ECRResult>[] steps)
        {
            var current = first;
            foreach (var step in steps)
            {
                // A null result is reported as "Not connected", whether it is the first argument
                // or comes from any step before the last; a null from the last step is returned as
                // it is.
                if (current == null)
                {
                    current = new ECRResult();
                    current.AddError("Not connected");
                    return current;
                }
                // An unfinished result stops the chain and is returned unchanged, so later steps
                // such as Receive or EnsureClose do not run.
                if (!current.Finished)
                    return current;
                try
                {
                    current = step();
                }
                catch (Exception ex)
                {
                    current = new ECRResult();
                    current.AddException(ex);
                    return current;
                }
            }
            return current;
        }

        /// <summary>
        /// Returns the same fixed text on every call; both the control and the sale bodies use it.
        /// </summary>
        protected static string CreateECRIdField() => "R99000034";
        /// <summary>
        /// Builds a new value on each call, an "S" letter followed by the result of
        /// Crypto.GetRandomHexNumber(6), so each sale gets its own session field.
        /// </summary>
        protected static string CreateSessionField() => "S" + Crypto.GetRandomHexNumber(6);

    }

    /// <summary>
    /// Looks up the reply error code among the ECRResponseError short descriptions and keeps that
    /// enum value's description text.
    /// </summary>
    internal class ECRMessageResponseError
    {
        private string errorcode;

        public ECRMessageResponseError(string errorcode)
        {
            this.errorcode = errorcode;
            this.Error = EnumUtils.GetByShortDesc<ECRResponseError>(errorcode);
            this.Description = EnumUtils.GetAttrDesc(this.Error);
        }

        public ECRResponseError Error;
        public string Description;
    }

    public class ECRMessageControl : ECRMessageBase
    {
        /// <summary>
        /// Hides the base SessionKeyEncr field; the constructor sets this property, not the base
        /// field.
        /// </summary>
        public string SessionKeyEncr { get; set; }
        public ECRMessageControlResponse Response { get; set; }

        public ECRMessageControl(ECRMessageHeader header = null) : base(header: header)
        {
            var keytest = "ABCDEF01234567899876543210ABCDEF";
            var kcvkeytest = Crypto.GetKcv3Des(keytest);

            var testvalue = "12340000ABCD111122223333FFFFDDDD";            
            var tdes = Crypto.CreateTDESMAC(testvalue, keytest);
            var kcvrest = Crypto.GetKcv3Des(testvalue);

            ECRMessageField[] fields = new ECRMessageField[]
            {
                new ECRMessageField(ECRMessageBase.CreateECRIdField(),"/CMAC_K:1ED9F7AE0B2509281BBC2DE38EF2A12B:CC5FFF"),
            };

            this.Body = new ECRMessageBody('U', fields);

            // The body is compiled here only so its text can be MACed with the local key, and Send
            // compiles it again. UseSessionKeyEncr is not set, so no "Q" field is added.
            var body = this.Body.Compile();
            var tdes2 = Crypto.CreateTDESMAC(body, keytest);
            // If the MAC does not finish, SessionKeyEncr stays null.
            if (tdes2.Finished) this.SessionKeyEncr = tdes2.Object;
        }

        /// <summary>
        /// Control replies are not parsed: the base parsing, including the 'E' check, never runs,
        /// and Response stays unset.
        /// </summary>
        protected override void ParseResponse(string message)
        {
        }
    }

    public class ECRMessageControlResponse
    {
    }

    public class ECRMessageEcho : ECRMessageBase
    {
        /// <summary>
        /// The body is type 'X' with one field, without a letter, that holds the text; any ":" in
        /// the text splits it into subfields, which Compile joins again.
        /// </summary>
        public ECRMessageEcho(string text = "Hello from ECR", ECRMessageHeader header = null) : base(header: header)
        {
            this.Body = new ECRMessageBody('X', new ECRMessageField(text));
        }

        public ECRMessageEchoResponse Response { get; set; }

        /// <summary>
        /// Skipped when the reply was an error. Otherwise the first subfield of the first reply
        /// field becomes the text, and the subfields of the second field are deconstructed into tid
        /// and app_version.
        /// </summary>
        protected override void ParseResponse(string message)
        {
            base.ParseResponse(message);
            if (this.ResponseError != null) return;
            var b = this.ResponseCommon.Body;
            var bfields = b.Fields;
            var text = bfields[0].One;
            (string tid, string app_version) = bfields[1].Subfields;
            this.Response = new ECRMessageEchoResponse(text, tid, app_version);
        }
    }
    public class ECRMessageEchoResponse
    {
        public ECRMessageEchoResponse(string text, string tid, string app_version)
        {
            this.tid = tid;
            this.app_version = app_version;
            this.text = text;
        }

        public string text { get; set; }
        public string tid { get; set; }
        public string app_version { get; set; }
    }
    /// <summary>
    /// Used only as a container: ParseResponse stores the parsed Header and Body in it.
    /// </summary>
    public class ECRMessageResponse : ECRMessageBase
    {
        public ECRMessageResponse() : base()
        {
        }
    }

    public class ECRMessageSale : ECRMessageBase
    {
        public string session_number;
        public decimal amount { get; set; }
        public int cur_code;
        public int cur_exr;
        public DateTime datetime;
        public string ecr_id;
        public string operator_number;
        public string receipt_number;
        public string custom_date;
        public string Sk_Encr { get; }

        public ECRMessageSale(ProtocolVariant variant, decimal amount, 
            string operator_number, string receipt_number, 
            string sk_encr) : base()
        {
            // The currency values and the custom date are fixed. The datetime is read from
            // Configuration.Now when the object is built, so the message carries the construction
            // time, not the send time.
            this.cur_code = 978;
            this.cur_exr = 2;
            this.custom_date = "0";
            this.datetime = Configuration.Now;
            this.amount = amount;
            this.operator_number = operator_number;
            this.receipt_number = receipt_number;
            this.Sk_Encr = sk_encr;
            // Replaces the default header created by base() with one that carries the given
            // variant.
            this.Header = new ECRMessageHeader(variant: variant);
            // All request values are packed into one field, without a letter, whose text contains
            // "/", so it compiles to several body fields. An amount of 12.5 formats as "12.50" and
            // keeps only its digits, giving "1250", so the culture's decimal separator never
            // appears; the field then reads "F1250:978:2". The ":" split in ECRMessageField is
            // undone by Compile, so the text goes out exactly as built.
            this.Body = new ECRMessageBody(
                'A',
                new ECRMessageField(
                    CreateSessionField() + "/F" + string.Join("", amount.ToString("0.00").Where(char.IsDigit))
                    + $":{cur_code}:{cur_exr}"
                    + "/D" + datetime.ToString("yyyyMMddHHmmss")
                    + "/" + CreateECRIdField()
                    + "/H" + operator_number
                    + "/T" + receipt_number
                    + "/M" + custom_date));
            // Makes Compile add the "Q" MAC field over the compiled body.
            this.Body.UseSessionKeyEncr = true;
        }

        public ECRMessageSaleResponse Response { get; private set; }

        /// <summary>
        /// Receives once more after the base send and receive; the result of this second receive is
        /// what Call parses.
        /// </summary>
        public override ECRResult CallBeforeClose(TcpClientAsync client)
        {
            return Chain(base.CallBeforeClose(client), () => client.Receive());
        }

        /// <summary>
        /// Reply fields are found by letter, so their order in the reply does not matter. The
        /// subfields of the 'D' field are assigned by position to the sixteen values below.
        /// </summary>
        protected override void ParseResponse(string message)
        {
            base.ParseResponse(message);
            if (this.ResponseError != null) return;

            var b = this.ResponseCommon.Body;
            var bfields = b.Fields;

            this.Response = new ECRMessageSaleResponse();
            this.Response.session_number = b.GetByLetter('S').One;
            this.Response.ecr_id = b.GetByLetter('R').One;
            this.Response.receipt_number = b.GetByLetter('T').One;
            this.Response.custom_data = b.GetByLetter('M').One;
            this.Response.rsp_code = b.GetByLetter('C').One;

            (this.Response.card_type, this.Response.txn_type, this.Response.card_pan_masked,
                this.Response.amount, this.Response.amount_final,
                this.Response.amount_tip, this.Response.amount_loy, this.Response.amount_cb,
                this.Response.bankId, this.Response.terminalId,
                this.Response.batch_num,
                this.Response.rrn, this.Response.stan,
                this.Response.authcode,
                this.Response.trans_datetime,
                this.Response.txn_exr_status
                ) = b.GetByLetter('D').Subfields;

            this.Response.prn_data = b.GetByLetter('P').One;
        }
    }

    /// <summary>
    /// Every reply value is kept as the text that was received; nothing is converted to a number or
    /// a date here.
    /// </summary>
    public class ECRMessageSaleResponse
    {
        public string session_number;
        public string ecr_id;
        public string receipt_number;
        public string custom_data;
        public string rsp_code;
        
        public string card_type;
        public string txn_type;
        public string card_pan_masked;
        public string amount;
        public string amount_final;
        public string amount_tip;
        public string amount_loy;
        public string amount_cb;
        public string bankId;
        public string terminalId;
        public string batch_num;
        public string rrn;
        public string stan;
        public string authcode;
        public string trans_datetime;
        public string txn_exr_status;
        public string prn_data;
    }

}

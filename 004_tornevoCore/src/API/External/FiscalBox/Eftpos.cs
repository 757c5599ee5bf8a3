/*
 * Defines the request and data shapes for EFT-POS terminals linked to a fiscal box, each built on
 * BoxBaseRequest or, for EftposInfo, on the TableCollection helpers. EftposRequest gets its box
 * endpoint directly, while EftposConfigRequest parses it from an "ip:port" string and can route
 * through a Middleware server. EftposInfo holds one terminal's settings, keyed by a number fixed
 * at construction, and exposes them as table headers, rows and collections. The types hold no
 * shared state and need no call order.
 */
using tornevo.Core.API.Networking;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;

namespace tornevo.Core.API.External.FiscalBox
{
    public class EftposErpRequest : BoxBaseRequest
    {
        #region Properties
        public short EftposNumber { get; set; }

        public POLType RequestType { get; set; }

        public byte PrintSummary { get; set; }

        public string TerminalId { get; set; }

        /// <summary>
        /// Details regarding the IFTX's ip address and port, in case of POLType.TCP RequestType.
        /// </summary>
        public string EftPosIp { get; set; }
        #endregion

    }

    /// <summary>
    /// Defines details of an EFT-Pos connected to IFTX.
    /// </summary>
    public class EftposRequest : BoxBaseRequest
    {
        #region Constructors
        /// <summary>
        /// The endpoint goes straight to BoxBaseRequest; subclasses such as EftposConfigRequest
        /// parse a string into this endpoint before calling here.
        /// </summary>
        public EftposRequest(NetworkEndPoint netip) : base(netip) { }
        #endregion

        #region Properties
        public short EftposNumber { get; set; }
        public string TerminalId { get; set; }
        #endregion
    }
    /// <summary>
    /// Represents the data of a single Eftpos.
    /// </summary>
    public class EftposInfo : tornevo.Core.DataTypes.Entities.ITableCollection
    {
        #region Constructors
        public EftposInfo() { }
        /// <summary>
        /// EftposNumber is get-only, so this constructor is the only way to set it; the
        /// parameterless one leaves it at 0.
        /// </summary>
        public EftposInfo(short eftposNumber) { EftposNumber = eftposNumber; }
        #endregion

        #region Properties
        /// <summary>
        /// Starts as six zeros; assigning a new array replaces it, and nothing here checks its
        /// length.
        /// </summary>
        public short[] BmpIndexes { get; set; } = new short[6];
        public short EftposNumber { get; }
        #endregion
        #region Eftpos vars
        public string IpAddressPort { get; set; }
        public byte IsActive { get; set; }
        public string Description { get; set; }
        public short ConnectionType { get; set; }
        public short Timeout { get; set; }
        public short ProtocolVariant { get; set; }
        public string MdwAcqId { get; set; }
        public string MdwTid { get; set; }
        public string EftTrans { get; set; }
        #endregion
        #region ITableCollection implementation
        /// <summary>
        /// All three members delegate to TableCollection helpers with the caller's inherit flag and
        /// a fixed false, so the class holds no table logic of its own.
        /// </summary>
        public string[] GetHeader(bool inherit = false) => tornevo.Core.DataTypes.Entities.TableCollection.CreateHeader<EftposInfo>(inherit, false);
        public tornevo.Core.DataTypes.Entities.TableCollectionRow GetDataRow(bool inherit = false) => tornevo.Core.DataTypes.Entities.TableCollection.CreateDataRow(this, inherit, false);
        public tornevo.Core.Dict GetCollection(bool inherit = false) => tornevo.Core.DataTypes.Entities.TableCollection.CreateCollection<EftposInfo>(this, inherit, false);
        #endregion
    }
    /// <summary>
    /// Represents a generic eftpos config request.
    /// </summary>
    public class EftposConfigRequest : EftposRequest
    {
        #region Constructors
        /// <summary>
        /// boxip is parsed before the base constructor runs. mdacqid and mdtid are used only when
        /// mdlip is given; with mdlip null, ThroughMiddleware stays null.
        /// </summary>
        public EftposConfigRequest(string boxip, string mdlip = null, string mdacqid = null, string mdtid = null) : base(NetworkEndPoint.ParseIP_Port(boxip))
        {
            if (mdlip != null)
            {
                ThroughMiddleware = new Middleware(mdlip)
                {
                    AcquirerId = mdacqid,
                    TerminalId = mdtid
                };
            }

        }
        #endregion

        #region Properties
        public string IpAddressPort { get; set; }
        public byte IsActive { get; set; }
        public string Description { get; set; }
        public POLType ConnectionType { get; set; }
        /// <summary>
        /// Defaults apply unless the caller overrides them: Timeout 180, ProtocolVariant 1,
        /// EftTrans empty, BmpIndexes six zeros.
        /// </summary>
        public short Timeout { get; set; } = 180;
        public short ProtocolVariant { get; set; } = 1;
        public Middleware ThroughMiddleware { get; set; }
        public string EftTrans { get; set; } = "";
        public short[] BmpIndexes { get; set; } = new short[6];
        #endregion
    }
    /// <summary>
    /// Middleware support, like Maxsat for Nexi Hellas Eftpos's
    /// </summary>
    public class Middleware
    {
        public Middleware(string serverEndpoint)
        {
            // The endpoint string is parsed once, here. AcquirerId and TerminalId start empty, but
            // an object initializer such as the one in EftposConfigRequest can set them to null.
            ServerEndpoint = NetworkEndPoint.ParseIP_Port(serverEndpoint);
        }

        #region Properties
        public NetworkEndPoint ServerEndpoint { get; set; }
        public string AcquirerId { get; set; } = "";
        public string TerminalId { get; set; } = "";
        #endregion
    }
    /// <summary>
    /// Represents an Eft payment attempt via IFTX's serial port.
    /// </summary>
    public class EftPaymentRequest : BoxBaseRequest
    {
        #region Properties
        public short DocType { get; set; }
        public string DocNumber { get; set; }
        /// <summary>
        /// Amount is kept as text, so any number formatting is up to whoever fills it in.
        /// </summary>
        public string Amount { get; set; }
        public string PaymentDescription { get; set; }
        public short EftPosNumber { get; set; }
        public short TransactionType { get; set; }
        #endregion
    }
}

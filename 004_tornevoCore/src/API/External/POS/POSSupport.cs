/*
 * Holds a fixed catalogue of supported card-terminal setups. Each setup pairs a payment provider
 * with a terminal model, connection type, protocol, API version and phase. POSSupport is one
 * catalogue row; it builds on POSTerminal, which supplies the ProviderNSP value used both in
 * GenerateId and in the row initializers. POSSupportData.GetAllPOSSupports returns the whole
 * catalogue as a new list. Every row sets its Id as a literal string rather than calling
 * GenerateId, but the literals have the same three-part, three-digit shape that GenerateId
 * produces.
 */
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;

namespace tornevo.Core.API.External.POS;

/// <summary>
/// One catalogue row. It extends POSTerminal, so the provider it belongs to comes from the
/// inherited ProviderNSP rather than from a property declared here.
/// </summary>
public class POSSupport : POSTerminal
{
    /// <summary>
    /// Key of the row, in the form "provider-terminal-protocol" with each part a three-digit
    /// number. It is either assigned directly, as in the catalogue, or rebuilt by GenerateId from
    /// the current enum values.
    /// </summary>
    public string Id { get; set; }
    /// <summary>
    /// Terminal model. Its enum integer value is the middle part of Id.
    /// </summary>
    public POSTerminalModel Terminal { get; set; }
    /// <summary>
    /// How the terminal reaches the network. In the catalogue, desk and counter models use
    /// EthernetWifi, portable models use GPRS, and the phone-based entries use SoftPOS.
    /// </summary>
    public POSConnectionType ConnectionType { get; set; }
    /// <summary>
    /// Integration protocol. Its enum integer value is the last part of Id.
    /// </summary>
    public POSProtocolType Protocol { get; set; }
    /// <summary>
    /// Provider-side API version, kept as text. In the catalogue it tracks the provider rather than
    /// the terminal: for example, every MellonTechnologies row carries "2.5.10" and every
    /// NexiGreece row carries "2.5.7".
    /// </summary>
    public string ApiVersion { get; set; }
    /// <summary>
    /// Phase label, kept as free text. Catalogue rows use either "PHASE1" or an empty string; the
    /// Cardlink and NexiGreece rows have the empty string.
    /// </summary>
    public string Phase { get; set; }
    /// <summary>
    /// Overwrites Id with the integer values of ProviderNSP, Terminal and Protocol, joined by
    /// hyphens. The D3 format pads each value with zeros to at least three digits. For example,
    /// values 5, 10 and 202 give "005-010-202". A value above 999 keeps all its digits, so that
    /// part becomes longer than three characters. Set the three enum properties before calling
    /// this, because it reads whatever values they hold at that moment.
    /// </summary>
    public void GenerateId() => Id = $"{(int)ProviderNSP:D3}-{(int)Terminal:D3}-{(int)Protocol:D3}";
}

/// <summary>
/// Static source of the built-in catalogue; it has no state of its own.
/// </summary>
public static class POSSupportData
{
    /// <summary>
    /// Builds and returns a new list on each call, so a caller that changes or removes rows does
    /// not affect the list any other caller receives. Every row uses the Common_WebECR protocol.
    /// Each provider and terminal pair appears at most once, so no two rows share an Id.
    /// </summary>
    public static List<POSSupport> GetAllPOSSupports()
    {
        // Rows are grouped roughly by terminal model, and within a model by provider. The order
        // carries no meaning for lookups by Id.
        return new List<POSSupport>
        {
            new()
            {
                // The Id is written out as a literal rather than produced by GenerateId. If a
                // row's provider, terminal or protocol is changed, its Id must be updated by hand
                // to match.
                Id = "122-010-202",
                ProviderNSP = PaymentsNSPsEnum.Cardlink,
                Terminal = POSTerminalModel.ICT_220,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.1.1",
                Phase = ""
            },
            new()
            {
                Id = "130-010-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.ICT_220,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "114-010-202",
                ProviderNSP = PaymentsNSPsEnum.AtticaBank,
                Terminal = POSTerminalModel.ICT_220,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.3",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "140-010-202",
                ProviderNSP = PaymentsNSPsEnum.PancretanBank,
                Terminal = POSTerminalModel.ICT_220,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.3",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "143-010-202",
                ProviderNSP = PaymentsNSPsEnum.ToraDirect,
                Terminal = POSTerminalModel.ICT_220,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.3",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "130-050-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.MOVE_2500,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "114-050-202",
                ProviderNSP = PaymentsNSPsEnum.AtticaBank,
                Terminal = POSTerminalModel.MOVE_2500,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.3",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "140-050-202",
                ProviderNSP = PaymentsNSPsEnum.PancretanBank,
                Terminal = POSTerminalModel.MOVE_2500,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.3",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "523-050-202",
                ProviderNSP = PaymentsNSPsEnum.PBT,
                Terminal = POSTerminalModel.MOVE_2500,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.3",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "137-050-202",
                ProviderNSP = PaymentsNSPsEnum.NexiGreece,
                Terminal = POSTerminalModel.MOVE_2500,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.7",
                Phase = ""
            },
            new()
            {
                Id = "130-011-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.ICT_250,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "130-020-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.DESK_2600,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "137-020-202",
                ProviderNSP = PaymentsNSPsEnum.NexiGreece,
                Terminal = POSTerminalModel.DESK_2600,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.7",
                Phase = ""
            },
            new()
            {
                Id = "130-021-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.DESK_3200,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "137-021-202",
                ProviderNSP = PaymentsNSPsEnum.NexiGreece,
                Terminal = POSTerminalModel.DESK_3200,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.7",
                Phase = ""
            },
            new()
            {
                Id = "130-022-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.DESK_3500,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "523-022-202",
                ProviderNSP = PaymentsNSPsEnum.PBT,
                Terminal = POSTerminalModel.DESK_3500,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.3",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "137-030-202",
                ProviderNSP = PaymentsNSPsEnum.NexiGreece,
                Terminal = POSTerminalModel.LANE_3000,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.7",
                Phase = ""
            },
            new()
            {
                Id = "130-040-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.IWL_220,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "114-040-202",
                ProviderNSP = PaymentsNSPsEnum.AtticaBank,
                Terminal = POSTerminalModel.IWL_220,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.3",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "140-040-202",
                ProviderNSP = PaymentsNSPsEnum.PancretanBank,
                Terminal = POSTerminalModel.IWL_220,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.3",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "523-040-202",
                ProviderNSP = PaymentsNSPsEnum.PBT,
                Terminal = POSTerminalModel.IWL_220,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.3",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "130-041-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.IWL_250,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "130-051-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.MOVE_2600,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "130-060-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.AXIUM_DX4000,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "523-060-202",
                ProviderNSP = PaymentsNSPsEnum.PBT,
                Terminal = POSTerminalModel.AXIUM_DX4000,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.3",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "130-061-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.AXIUM_DX8000,
                ConnectionType = POSConnectionType.EthernetWifi,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "137-070-202",
                ProviderNSP = PaymentsNSPsEnum.NexiGreece,
                Terminal = POSTerminalModel.VX675,
                ConnectionType = POSConnectionType.GPRS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.7",
                Phase = ""
            },
            new()
            {
                Id = "130-100-202",
                ProviderNSP = PaymentsNSPsEnum.MellonTechnologies,
                Terminal = POSTerminalModel.TAP_ON_MOBILE,
                ConnectionType = POSConnectionType.SoftPOS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.10",
                Phase = "PHASE1"
            },
            new()
            {
                Id = "137-200-202",
                ProviderNSP = PaymentsNSPsEnum.NexiGreece,
                Terminal = POSTerminalModel.SOFTPOS_GENERIC,
                ConnectionType = POSConnectionType.SoftPOS,
                Protocol = POSProtocolType.Common_WebECR,
                ApiVersion = "2.5.7",
                Phase = ""
            }
        };
    }
}

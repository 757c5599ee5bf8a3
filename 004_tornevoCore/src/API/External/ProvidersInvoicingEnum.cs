/*
 * Invoicing providers. Each CommonAttribute holds a display name, the member's own name through
 * nameof, and a number equal to the member's value. The display name can differ from the member
 * name, as with "Epsilon Net" for EpsilonNet.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.External;

/// <summary>
/// Add new providers at the end only.
/// </summary>
public enum ProvidersInvoicingEnum
{
    /// <summary>
    /// VivaDemo (999) and FHMAS (800) come before the run that starts at 101, so declaration order
    /// is not numeric order.
    /// </summary>
    [CommonAttribute("VivaDemo", nameof(VivaDemo), 999)]
    VivaDemo = 999,

    [CommonAttribute("FHMAS", nameof(FHMAS), 800)]
    FHMAS = 800,

    [CommonAttribute("SoftOne", nameof(SoftOne), 101)]
    SoftOne = 101,

    [CommonAttribute("EnterSoft", nameof(EnterSoft), 102)]
    EnterSoft  = 102,

    [CommonAttribute("Impact", nameof(Impact), 103)]
    Impact  = 103,

    [CommonAttribute("Epsilon Net", nameof(EpsilonNet), 104)]
    EpsilonNet = 104,

    [CommonAttribute("Novus Conceptus", nameof(NovusConceptus), 105)]
    NovusConceptus = 105,

    [CommonAttribute("Cloud Services IKE", nameof(CloudServicesIKE), 106)]
    CloudServicesIKE = 106,

    [CommonAttribute("Primer Software", nameof(PrimerSoftware), 107)]
    PrimerSoftware = 107,

    [CommonAttribute("ILYDA", nameof(ILYDA), 108)]
    ILYDA = 108,

    [CommonAttribute("Prosvasis", nameof(Prosvasis), 109)]
    Prosvasis = 109,

    [CommonAttribute("MAT", nameof(MAT), 110)]
    MAT = 110,

    [CommonAttribute("Simply", nameof(Simply), 111)]
    Simply = 111,

    [CommonAttribute("Kappa", nameof(Kappa), 112)]
    Kappa = 112,

    [CommonAttribute("SBZ", nameof(SBZ), 113)]
    SBZ = 113,

    [CommonAttribute("OneSys", nameof(OneSys), 114)]
    OneSys = 114,

    [CommonAttribute("ORIAN", nameof(ORIAN), 115)]
    ORIAN = 115,

    [CommonAttribute("TESAE", nameof(TESAE), 116)]
    TESAE = 116,

    [CommonAttribute("Karpodinis", nameof(Karpodinis), 117)]
    Karpodinis = 117,

    [CommonAttribute("Cloud T", nameof(CloudT), 118)]
    CloudT = 118,

    /// <summary>
    /// The display text is Greek while the member name is in Latin letters.
    /// </summary>
    [CommonAttribute("Πάροχος Λύσεων Πληροφορικής Α.Ε.", nameof(ParohosLyseonPliroforikisAE), 119)]
    ParohosLyseonPliroforikisAE = 119,

    /// <summary>
    /// Jumps from 119 to 121; no member uses 120.
    /// </summary>
    [CommonAttribute("WelneVex", nameof(WelneVex), 121)]
    WelneVex = 121
}

namespace tornevo.Core.ORM.Model.myDATA;

using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Dynamic;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Newtonsoft.Json;

/// <summary>
/// Class ReceiverHeader
/// </summary>
public class ReceiverHeader : CommonAlgoDoc<ReceiverHeader>
{
    
    /// <summary>
    /// Initializes a new instance of the <see cref="ReceiverHeader" class.
    /// </summary>
    public ReceiverHeader()
    {
    }
    /// <summary>
    /// Constructor that binds and prepares mydata header
    /// </summary>
    /// <param name="customerFK">Current customer</param>
    public ReceiverHeader(Individual customerFK)
    { 
        // Fallbacks keep the printed header from holding empty slots: a missing title becomes
        // "Company" and a missing tax office becomes "Tax Office", while the other text fields
        // fall back to an empty string. Address has no fallback and can stay null.
        this.CompanyTitle = customerFK.CommercialTitle ?? "Company";
        this.Profession = customerFK.Occupation ?? "";
        this.Address = customerFK.Address;
        this.TaxID = customerFK.AFM ?? "";
        this.TaxOffice = customerFK.TaxAuthorityText ?? "Tax Office";
        this.PhoneNumber = customerFK.Phones ?? "";
        // The print line is built last, after every field is assigned, so it reflects the final
        // values. The expressions are listed in the order the fields are printed, and lines: true
        // puts each field on its own line.
        this.PrintLine = GetListForPrintLines(this, lines: true, singleColumn: false, map: null, new Expression<Func<ReceiverHeader, object>>[] { c => c.CompanyTitle, c => c.Profession, c => c.Address, c => c.TaxID, c => c.TaxOffice, c => c.PhoneNumber });
    }

    /// <summary>
    /// Gets or sets Company Name.
    /// </summary>  
    [Common(nameof(CompanyTitle), "Επωνυμία Παραλήπτη")]
    public string CompanyTitle { get; set; }

    /// <summary>
    /// Gets or sets Profession.
    /// </summary>   
    [Common(nameof(Profession), "Επάγγελμα")]
    public string Profession { get; set; }
    /// <summary>
    /// Gets or sets Adress.
    /// </summary>     
    [Common(nameof(Address), "Διεύθυνση")]
    public string Address { get; set; }

    /// <summary>
    /// Gets or sets the TaxIdentificationNumber.
    /// </summary>    
    [Common(nameof(TaxID), "Α.Φ.Μ.")]
    public string TaxID { get; set; }

    /// <summary>
    /// Gets or sets the TaxOfficeType.
    /// </summary>    
    [Common(nameof(TaxOffice), "Δ.Ο.Υ.")]
    public string TaxOffice { get; set; }

    /// <summary>
    /// Gets or sets the phone number.
    /// </summary>   
    [Common(nameof(PhoneNumber), "Τηλέφωνο")]
    public string PhoneNumber { get; set; }

    /// <summary>
    /// Prepare print line of header e.g. for tokenOverlay
    /// </summary>
    public string PrintLine { get; set; }
}

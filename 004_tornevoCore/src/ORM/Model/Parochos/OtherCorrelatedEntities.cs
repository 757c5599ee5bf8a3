/*
 * Describes other entities linked to an invoice as nested plain data. Each OtherCorrelatedEntities
 * entry pairs a numeric type with an OtherCorrelatedEntityData. That data holds the entity's
 * identifiers, name and supply account, plus an OtherCorrelatedEntityAddress. No constructors or
 * logic are defined, and every member is optional, so values arrive only by property assignment.
 * InvoiceHeader keeps a list of these entries.
 */
using tornevo.Core.ORM.Model.UBL;

namespace tornevo.Core.ORM.Model.Parochos
{
    public class OtherCorrelatedEntities
    {
        [ModelBTAttributes(false, "Type of the correlated entity")]
        public int? type { get; set; }
        [ModelBTAttributes(false, "Entity data of the correlated entity")]
        public OtherCorrelatedEntityData entityData { get; set; }
    }
    
    public class OtherCorrelatedEntityData
    {
        [ModelBTAttributes(false, "VAT number of the entity")]
        public string vatNumber { get; set; }
        [ModelBTAttributes(false, "Branch of the entity")]
        public int? branch { get; set; }
        [ModelBTAttributes(false, "Name of the entity")]
        public string name { get; set; }
        [ModelBTAttributes(false, "Document ID number of the entity")]
        public string documentIdNo { get; set; }
        [ModelBTAttributes(false, "Country of the document ID")]
        public string countryDocumentId { get; set; }
        [ModelBTAttributes(false, "Supply account number of the entity")]
        public string supplyAccountNo { get; set; }
        [ModelBTAttributes(false, "Address of the entity")]
        public OtherCorrelatedEntityAddress address { get; set; }
    }
    
    /// <summary>
    /// Every address part is a string, including street number and postal code, so leading zeros or
    /// letters are kept as given.
    /// </summary>
    public class OtherCorrelatedEntityAddress
    {
        [ModelBTAttributes(false, "Country")]
        public string country { get; set; }
        [ModelBTAttributes(false, "Street name")]
        public string street { get; set; }
        [ModelBTAttributes(false, "Street number")]
        public string number { get; set; }
        [ModelBTAttributes(false, "Postal code")]
        public string postalCode { get; set; }
        [ModelBTAttributes(false, "City")]
        public string city { get; set; }
    }
}

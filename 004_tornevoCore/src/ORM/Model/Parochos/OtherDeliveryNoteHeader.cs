/*
 * Holds the loading and delivery addresses and the start and completion branches of a consignment
 * form; InvoiceHeader builds it from the myDATA delivery-note sub-header.
 */
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.UBL;

namespace tornevo.Core.ORM.Model.Parochos
{
    public class OtherDeliveryNoteHeader
    {
        public OtherDeliveryNoteHeader()
        { }
        public OtherDeliveryNoteHeader(AddressType loadingAddress, AddressType deliveryAddress, int? startShippingBranch, int? completeShippingBranch)
        {
            // Each myDATA AddressType is wrapped in its own consignment address type, while the
            // branch numbers are stored as given and stay null when they were not specified.
            this.loadingAddress = new ConsignmentLoadingAddress(loadingAddress);
            this.deliveryAddress = new ConsignmentDeliveryAddress(deliveryAddress);
            this.startShippingBranch = startShippingBranch;
            this.completeShippingBranch = completeShippingBranch;
        }
        [ModelBTAttributes(false, "Loading address of consignment form.")]
        public ConsignmentLoadingAddress loadingAddress { get; set; }
        [ModelBTAttributes(false, "Delivery address of consignment form.")]
        public ConsignmentDeliveryAddress deliveryAddress { get; set; }
        [ModelBTAttributes(false, "Dispatch initiation branch.")]
        public int? startShippingBranch { get; set; }
        [ModelBTAttributes(false, "Shipping completion branch.")]
        public int? completeShippingBranch { get; set; }
    }
}

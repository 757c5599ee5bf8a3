/*
 * Invoice data for signing: input file name, transmission type and a Result-returning preparation
 * step.
 */
using tornevo.Core.API;
using TransmissionTypes = tornevo.Core.API.TransmissionTypes;

namespace tornevo.Core.SignBox
{
    public interface ISignBoxInvoiceData
    {
        string InputFilename { get; set; }
        TransmissionTypes RequestType { get; set; }
        Result PrepareForSignBox();
    }
}

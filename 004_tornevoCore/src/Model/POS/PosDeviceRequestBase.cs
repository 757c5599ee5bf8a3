/*
 * Extends IPosRequest with a read-only nullable status id and a settable source code.
 */
namespace tornevo.Core.Model.POS;

public interface PosDeviceRequestBase: IPosRequest
{
  public int? StatusId { get; }
  public string SourceCode { get; set; }
}

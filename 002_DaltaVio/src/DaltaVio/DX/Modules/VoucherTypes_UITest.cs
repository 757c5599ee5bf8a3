/*
 * Subclass of VoucherTypes_UI that adds nothing and behaves exactly like it.
 */
namespace DaltaVio.DX.Modules
{
    public class VoucherTypes_UITest: VoucherTypes_UI
    {
    }
}

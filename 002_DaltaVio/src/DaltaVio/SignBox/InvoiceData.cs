/*
 * Extends Invoice with extra fields used around signing (file name, owner and customer
 * identifiers, series, VAT lists, document total). Row-based constructors fill the base from a
 * Dict or DataRow, then set DocumentType through CheckGGPSIds, which looks up the voucher type's
 * detail in Program.data and picks one of three ids. MakeChecks runs the same lookup to say
 * whether an id exists.
 */
using System.Collections.Generic;
using System.Data;
using DaltaVio.Model;

namespace DaltaVio.SignBox
{
  public class InvoiceData : Invoice
  {

    private string filename;
    private string ownerafm;
    private string customercitizencard;
    private string documenttype;
    private string seiratheorisis;
    private string nextintcode;
    private List<double> netvat;
    private List<double> sumvat;
    private double sumdocument;
    private VoucherDetail vd = null;

    

    /// <summary>
    /// Init is not called here, so DocumentType stays null and Code is -1.
    /// </summary>
    public InvoiceData()
    {
      this.Code = -1;
    }

    public InvoiceData(Dict row)
      : base(row)
    {
      Init();
    }

    public InvoiceData(DataRow row)
      : base(row)
    {
      Init();
    }

    /// <summary>
    /// Returns false only when CheckGGPSIds yields 0, by which point the error dialog has already
    /// been shown.
    /// </summary>
    internal static bool MakeChecks(int VoucherType)
    {
      if (CheckGGPSIds(VoucherType) == 0)
        return false;
      return true;
    }

    /// <summary>
    /// A cancel link is checked before a credit link. For a cancel voucher whose cancelled voucher
    /// has ids {4,5,6}, the result is 6. A credit voucher takes index 1 of the credited voucher's
    /// ids, and any other voucher takes its own index 0. Any array not of length 3 leaves the
    /// result at 0.
    /// </summary>
    internal static int CheckGGPSIds(int VoucherType)
    {
      VoucherDetail vd = Program.data.GetVoucherDetail(VoucherType);
      int type = 0;
      if (vd.GgpsVoucherIds.Length == 3)
      {
        if (vd.IsCancelVoucherOf != null)
        {
          if (vd.IsCancelVoucherOf.GgpsVoucherIds.Length == 3)
            type = vd.IsCancelVoucherOf.GgpsVoucherIds[2];
        }
        else if (vd.IsCreditVoucherOf != null)
        {
          if (vd.IsCreditVoucherOf.GgpsVoucherIds.Length == 3)
            type = vd.IsCreditVoucherOf.GgpsVoucherIds[1];
        }
        else
          type = vd.GgpsVoucherIds[0];
      }
      // This runs on every call, including from Init during construction.
      if (type == 0)
        Program.Out.ShowDialog(Resource1.InvoiceGGPSNotProvided, Resource1.Error, OutChoices.OK, true);
      return type;
    }

    private void Init()
    {
      // Stored as text, so a missing id becomes "0".
      this.DocumentType = (CheckGGPSIds(this.VoucherType)).ToString();
    }





    public string Filename
    {
      get { return filename; }
      set { filename = value; }
    }

    public string OwnerAFM
    {
      get { return ownerafm; }
      set { ownerafm = value; }
    }

    public string CustomerCitizenCard
    {
      get { return customercitizencard; }
      set { customercitizencard = value; }
    }

    public string DocumentType
    {
      get { return documenttype; }
      set { documenttype = value; }
    }

    public string SeiraTheorisis
    {
      get { return seiratheorisis; }
      set { seiratheorisis = value; }
    }

    public string NextIntCode
    {
      get { return nextintcode; }
      set { nextintcode = value; }
    }

    /// <summary>
    /// Neither list is created by this class, so both stay null until assigned.
    /// </summary>
    public List<double> NetVat
    {
      get { return netvat; }
      set { netvat = value; }
    }

    public List<double> SumVat
    {
      get { return sumvat; }
      set { sumvat = value; }
    }

    public double SumDocument
    {
      get { return sumdocument; }
      set { sumdocument = value; }
    }

  }
}

/*
 * Holds a row and cell position as two integer properties over private fields.
 */
using DaltaVio;

using DevExpress.Spreadsheet;

namespace DaltaVio.API.Import
{
    public class ImportFileDetails
    {
        int kz;
        int ky;

        public int Row { get => ky; set => ky = value; }
        public int Cell { get => kz; set => kz = value; }
    }
}

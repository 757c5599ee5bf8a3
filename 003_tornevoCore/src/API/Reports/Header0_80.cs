/*
 * Builds the header report by running its designer-generated layout and data binding.
 */
namespace tornevo.Core.API.Reports {
    public partial class Header0_80 : HeaderReportCommon {
        public Header0_80() {
            InitializeComponent();
        }
    }
}

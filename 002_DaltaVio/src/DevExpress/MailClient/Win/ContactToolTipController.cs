/*
 * Fills a tooltip for the contact currently bound as EditObject, showing its photo scaled to at
 * most 120 by 120 and its HTML contact info.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.MailClient.Win {
    public class ContactToolTipController : ObjectToolTipController {
        private const int MaxPhotoWidth = 120;
        private const int MaxPhotoHeight = 120;
        public ContactToolTipController(Control parent)
            : base(parent) {
        }
        Contact CurrentContact { get { return EditObject as Contact; } }
        protected override void InitToolTipItem(ToolTipItem item) {
            // When EditObject is not a Contact, the item is left unchanged; a contact without a
            // photo gets only text.
            if (CurrentContact == null) return;
            if (CurrentContact.Photo != null)
                item.Image = ImageCreator.CreateImage(CurrentContact.Photo, MaxPhotoWidth, MaxPhotoHeight);
            item.Text = CurrentContact.GetContactInfoHtml();
        }
    }
}

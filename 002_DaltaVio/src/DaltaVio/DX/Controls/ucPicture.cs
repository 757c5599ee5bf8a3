/*
 * A DevExpress user control that shows one image and can offer load and clear buttons. The Image
 * setter writes the same value into the large picture editor and the compact image editor, then
 * enables the clear button only when the image is neither null nor EmptyImage. Loading a file goes
 * through SetCustomImage, which tags the image "customimage" so IsCustomImage can recognise it
 * later. Clearing puts EmptyImage back. A successful load, and a clear that passes a tag check,
 * raise IsModifiedChanged to tell the host that the picture changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using tornevo.Core.API.Utils;
using static tornevo.Core.Configuration;

namespace DaltaVio.DX.Controls
{
    public partial class ucPicture : DevExpress.XtraEditors.XtraUserControl
    {
        bool setCommonEmptyImage = false;        
        bool showbuttons = false;
        bool showpicture = true;
        /// <summary>
        /// Starts as null, becomes "" after a clear, and holds the chosen path after a load.
        /// </summary>
        string logo_image_filename = null;

        private System.ComponentModel.IContainer components = null;
        public ucPicture()
        {
            InitializeComponent();
            // Picture is settable, but Image, HasImage and the other wrappers always use
            // pictureEdit directly, so reassigning Picture does not redirect them.
            Picture = this.pictureEdit;
            pictureEdit.Properties.ShowMenu = false;

            pictureEdit.Properties.AllowFocused = false;
            pictureEdit.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.imageEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;

            // Setting this through the property, not the field, hides the two button layout items
            // so the layout matches the false default.
            this.ShowButtons = false;
            
        }
        #region properties

        public DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit Properties
        {
            get
            {
                return this.pictureEdit.Properties;
            }
        }

        
        public bool HasImage
        {
            get
            {
                // The test is by reference: after a clear, Image is EmptyImage, so this returns
                // false and the clear button is disabled; a separate copy of the placeholder would
                // count as an image.
                return (this.pictureEdit.Image != null) && (this.pictureEdit.Image != this.EmptyImage);
            }
        }

        public Image Image
        {
            get
            {
                return this.pictureEdit.Image;
            }
            set
            {
                // Both editors are reset and then given the same value, so the compact editor
                // always mirrors the picture editor.
                this.pictureEdit.Image = null;
                this.imageEdit1.EditValue = null;
                this.pictureEdit.Image = value;
                this.imageEdit1.EditValue = value;
                 
                clearImage_button.Enabled = this.HasImage;
            }
        }

        public DevExpress.XtraEditors.IStyleController StyleController
        {
            get
            {
                return this.pictureEdit.StyleController;
            }
            set
            {
                this.pictureEdit.StyleController = value;
            }
        }

        public string ToolTip
        {
            get
            {
                return this.pictureEdit.ToolTip;
            }
            set
            {
                this.pictureEdit.ToolTip = value;
            }
        }
        public DevExpress.XtraEditors.PictureEdit Picture { get; set; }
        public Image EmptyImage { get; set; }

        public string ImageFilename
        {
            get {
                return logo_image_filename;
            }
        }

        public object EditValue
        {
            get { return pictureEdit.EditValue; }
            set {
                
                // This writes only pictureEdit, so unlike the Image setter it leaves imageEdit1
                // and the clear button's enabled state unchanged.
                pictureEdit.EditValue = value; 
 
                }
        }

        public bool SetCommonEmptyImage
        {
            get { return setCommonEmptyImage; }
            set
            {
                // This only chooses the placeholder; it is shown only when the user clears the
                // image.
                if (value)
                    this.EmptyImage = global::DaltaVio.Properties.Resources.Unknown_user;
                else
                    this.EmptyImage = null;

                setCommonEmptyImage = value;
            }
        }
        #endregion

        #region events

        public event EventHandler IsModifiedChanged;
        #endregion

        public void EnableContextMenu()
        {
            pictureEdit.Properties.ShowMenu = true;
        }

        public bool ShowButtons
        {
            get { return showbuttons; }
            set 
            {
                // The load and clear buttons are always shown or hidden together.
                this.lcClearImage.Visibility = this.lcLoadImage.Visibility = value ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                showbuttons = value; 
            
            }
        }

        public bool ShowPicture
        {
            get { return showpicture; }
            set {

                this.lci_picturebox.Visibility = value ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                // The full picture and the compact image editor are mutually exclusive: showing
                // one hides the other.
                this.layoutControlItem1.Visibility = value ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                showpicture = value;
            
            }
        }

        private void clearImage_button_Click(object sender, EventArgs e)
        {
            logo_image_filename = "";

            // The event is skipped only when the current image carries a Tag containing "empty"; a
            // null image or an untagged image still raises it.
            if (this.pictureEdit.Image == null || pictureEdit.Image.Tag == null || !pictureEdit.Image.Tag.ToString().Contains("empty"))
                if (IsModifiedChanged != null)
                    IsModifiedChanged(this, EventArgs.Empty);

            // If EmptyImage is null, this leaves both editors empty.
            this.Image = EmptyImage;
        }

        private void loadImage_Button_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Image Files|*.jpg;*.gif;*.bmp;*.png;*.jpeg|All Files|*.*";
            openFileDialog.InitialDirectory = "C:\\";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Title = Resource1.Select_Logo_File;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The path is stored before the read, so it keeps the chosen name even when
                    // decoding then fails.
                    logo_image_filename = openFileDialog.FileName;
                    using (System.IO.FileStream fs = new System.IO.FileStream(logo_image_filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        SetCustomImage(Image.FromStream(fs) );
                    }

                    if (IsModifiedChanged != null)
                        IsModifiedChanged(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                    // Any failure, such as a missing file or an undecodable format, ends here, and
                    // IsModifiedChanged is not raised.
                    Out.ShowError(Resource1.Image_File_Not_Supported_Are_You_Sure);
                }
            }
        }

        public bool IsCustomImage()
        {
            return (Image != null) && TextUtils.TagContains(Image.Tag, "customimage");
        }

        internal void SetCustomImage(Image img)
        {
            // A null image clears both editors and gets no tag.
            this.Image = img;
            if (Image != null)
                Image.Tag = "customimage";
        }
    }
}

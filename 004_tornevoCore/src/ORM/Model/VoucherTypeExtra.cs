/*
 * Stores extra settings for one voucher type as an ORM row, chiefly the TransmissionChannel array,
 * which is kept in step with the MachineSign_User flag. Setting the flag adds or removes EAFDS.
 * Setting TransmissionChannelValue parses the text, drops channels the loaded voucher type
 * rejects, then sets the flag from whether EAFDS remains. SetDefault rebuilds the channels from
 * the voucher type, and UseServiceProvider checks them for a given myDATA provider.
 */
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "VoucherTypeExtra")]
    public class VoucherTypeExtra : ORMObjectSave
    {

        #region construction zone  
        
		/// <summary>
		/// Backing field written only by the MachineSign_User setter, so every change goes through
		/// the EAFDS sync.
		/// </summary>
		private bool machineSign_User;
		
		private VoucherType vouchertype = null;

		public VoucherTypeExtra()
        {
            this.Code = -1;
        }

        public VoucherTypeExtra(Dict row)
            : base(row, null, true)
        {
        }

        public VoucherTypeExtra(DataRow row)
            : base(row, null, true)
        {
        }

        /// <summary>
        /// Does nothing and skips the base call; VoucherType and Note resolve lazily in their
        /// getters instead.
        /// </summary>
        public override void LoadForeignKeyObjects(bool ondemand)
        {

        }
        
        public VoucherType VoucherType 
        { 
            get 
            {  
	            // A code of zero or less, or a failed lookup, leaves the cache null, so the lookup
	            // is retried on each access.
	            if (vouchertype == null && VoucherTypeCode > 0)
		            vouchertype = PersistentData.ObjectLists.GetVoucherType(VoucherTypeCode);
	            return vouchertype; 
            }
        }
        #endregion
        
        [ModelAttributes(Field = "vtxt_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "vtxt_visible")]
        public override bool Visible { get; set; }
        
        [ModelAttributes(Field = "vtxt_createdat")]
        public override DateTime? CreatedAt { get; set; }
        
        [ModelAttributes(Field = "vtxt_updatedat")]
        public override DateTime? UpdatedAt { get; protected set; }

        [ModelAttributesAPI(Field = "vtyp_code")]
        [Core.ORM.Model.Attributes.CommonAttribute("Document Type Code", "Κωδικός Τύπου Παραστατικού")]
        public int VoucherTypeCode { get; set; }

        [ModelAttributes(Field = "invn_code")]
        public int? NoteCode { get; protected set; }
		
		/// <summary>
		/// Not cached: searches TemplateNotes on every read and gives null for a missing, zero or
		/// negative code, or when nothing matches.
		/// </summary>
		public Note Note {get {return NoteCode != null && NoteCode.Value > 0 ? PersistentData.ObjectLists.TemplateNotes.FirstOrDefault(x => x.Code == NoteCode.Value) : null;}}
		
        [ModelAttributes(Field = "vtxt_machine_sign_user")]
        public bool MachineSign_User 
        { 
            get => machineSign_User;
            set
            {
                machineSign_User = value;
                EnsureTransmissionChannel_EAFDS(value);
            }
        }

        private void EnsureTransmissionChannel_EAFDS(bool machineSign_User)
        {
            // With no array yet, changing the flag does not create one.
            if (TransmissionChannel == null) return;

            // Example: channels [IAPR] become [IAPR, EAFDS] when the flag is set true; setting it
            // false again removes every EAFDS entry.
            if (!machineSign_User && TransmissionChannel.Contains(TransmissionChannelEnum.EAFDS))
            {
                TransmissionChannel = TransmissionChannel.Where(x => x != TransmissionChannelEnum.EAFDS).ToArray();
            }
            else if (machineSign_User && !TransmissionChannel.Contains(TransmissionChannelEnum.EAFDS))
            {
                TransmissionChannel = TransmissionChannel.Append(TransmissionChannelEnum.EAFDS).ToArray();
            }
        }
        
		[ModelAttributesAPI(Field = "vtxt_favourite_user")]
		[Core.ORM.Model.Attributes.CommonAttribute("User favourite flag", "Ένδειξη επιλογής χρήστη")]
		public int UserFavourite { get; set; }

        [ModelAttributes(Field = "vtxt_nostart")]
        public string StartNumberInitSeries { get; set; }

        [ModelAttributes(Field = "vtxt_ggpsid")]
        public string vtxt_ggpsid { get; set; }

        [ModelAttributes(Field = "vtxt_notactive_user")]
        public bool vtxt_notactive_user { get; set; }
        
        public void SetDefault(bool onlyifempty)
        {
			var channels = new List<TransmissionChannelEnum>();
			if (TransmissionChannel != null)
				channels.AddRange(TransmissionChannel);

	        // Without a resolvable voucher type the method returns before assigning anything.
	        if (this.VoucherType == null)
		        return;

			myDATA.MyDataSupported? isSupported = null;
			// A non-null result from the validator counts as unsupported, and that also keeps IAPR
			// out of the rebuild below.
			if (tornevo.Core.API.VoucherTypeExtras.Validate_SupportMyData(this.VoucherType) != null)
			{
				isSupported = myDATA.MyDataSupported.NotSupportedVoucherType;
				channels.RemoveAll(x => x == TransmissionChannelEnum.Provider);
				channels.RemoveAll(x => x == TransmissionChannelEnum.IAPR);
			}

	        if (MachineSign_User)
	        {
		        channels.Add(TransmissionChannelEnum.EAFDS);
	        }

            // Runs when onlyifempty is false or the array is null or empty; short-circuiting keeps
            // Length from being read on null. The list is cleared first, so of the steps above
            // only isSupported affects the result.
            if (!(onlyifempty && TransmissionChannel != null) || TransmissionChannel.Length == 0)
			{
				channels.Clear();
				// Example: a default-provider type gets [Provider, IAPR], another supported type
				// gets [IAPR], and an unsupported one gets an empty array. EAFDS is not re-added
				// here, and the MachineSign_User flag is left as it was.
				if (this.MyDataProviderDefault)
				{
					channels.Add(TransmissionChannelEnum.Provider);
					channels.Add(TransmissionChannelEnum.IAPR);
				}
				else if (isSupported != myDATA.MyDataSupported.NotSupportedVoucherType)
				{
					channels.Add(TransmissionChannelEnum.IAPR);
				}

				TransmissionChannel = channels.ToArray();
			}
		}

		public bool MyDataProviderDefault
		{
			get 
			{
				// True when VTCommon of the voucher type, or of the type it is a credit voucher
				// of, is ALS, APY, TIM or TPY, or when the type itself is
				// PistotikoMhSysxetizomeno; a null VoucherType gives false.
				if (this.VoucherType?.VTCommon == VoucherTypeCommon.ALS || 
				    this.VoucherType?._IsCreditVoucherOf?.VTCommon == VoucherTypeCommon.ALS ||
				    this.VoucherType?.VTCommon == VoucherTypeCommon.APY ||
				    this.VoucherType?._IsCreditVoucherOf?.VTCommon == VoucherTypeCommon.APY ||
				    this.VoucherType?.VTCommon == VoucherTypeCommon.TIM || 
				    this.VoucherType?._IsCreditVoucherOf?.VTCommon == VoucherTypeCommon.TIM ||
				    this.VoucherType?.VTCommon == VoucherTypeCommon.TPY ||
				    this.VoucherType?._IsCreditVoucherOf?.VTCommon == VoucherTypeCommon.TPY ||
				    this.VoucherType?.VTCommon == VoucherTypeCommon.PistotikoMhSysxetizomeno)
					return true;
				return false; 
			} 
		}

        /// <summary>
        /// Carries no mapping attribute of its own; TransmissionChannelValue is its mapped text
        /// form.
        /// </summary>
        public TransmissionChannelEnum[] TransmissionChannel { get; set; }

        [ModelAttributesAPI(Field = "vtxt_mydataprovider_user", SinceVersion = "2.04.18")]
        [Core.ORM.Model.Attributes.CommonAttribute("Transmission Channels", "Κανάλια Διαβίβασης")]
        public string TransmissionChannelValue 
        { 
            // Joins with the same ", " separator that ParseTokensValue splits on.
            get => TransmissionChannel.ToText(", ", false); 

            set
            {
                // Validation reads the cached vouchertype field, not the property, so channels are
                // filtered only if VoucherType has already been resolved. Setting MachineSign_User
                // afterwards leaves the array as it is, since the flag then matches whether EAFDS
                // is present.
                TransmissionChannel = ParseTokensValue(value)
                    .Where(x => vouchertype == null || tornevo.Core.API.VoucherTypeExtras.Validate_TransmissionChannel(vouchertype, x) == null).ToArray();
                MachineSign_User = TransmissionChannel.Any(x => x == TransmissionChannelEnum.EAFDS);
            }
        }

        public static IEnumerable<TransmissionChannelEnum> ParseTokensValue(string value)
        {
	        // Splits on comma plus space exactly and drops empty tokens, so "a, , b" yields two
	        // tokens; a null value throws on Split.
	        return value.Split(", ").Where(x => !string.IsNullOrEmpty(x)).Select(x => EnumUtils.ParseByEnumAttribute<TransmissionChannelEnum>(x?.Trim()));
        }

        public bool UseServiceProvider(MyDATAProviders mydataProvider)
        {
	        // Both provider services need the Provider channel and IAPR needs the IAPR channel,
	        // with a null array giving false; any other provider value returns true.
	        if (mydataProvider == MyDATAProviders.Provider_ParochosGR)
	        {
		        return TransmissionChannel?.Contains(TransmissionChannelEnum.Provider) == true;
	        }
	        else if (mydataProvider == MyDATAProviders.Provider_Welnevex)
	        {
		        return TransmissionChannel?.Contains(TransmissionChannelEnum.Provider) == true;
	        }
	        else if (mydataProvider == MyDATAProviders.Provider_IAPR)
			{
				return TransmissionChannel?.Contains(TransmissionChannelEnum.IAPR) == true;
	        }

	        return true;
        }
    }
}

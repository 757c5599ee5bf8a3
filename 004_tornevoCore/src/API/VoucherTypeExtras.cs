/*
 * Manages the per-user VoucherTypeExtra records kept beside voucher types. It saves them, checks
 * which transmission channels a voucher type allows, and fills the records from the per-user
 * columns of VoucherTypes. ValidateDatasource applies Validate_TransmissionChannel to each
 * channel, and that check defers to Validate_SupportMyData for IAPR and Provider. MissingItems
 * only compares two channel arrays.
 */
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM;
using System;

namespace tornevo.Core.API
{
    public class VoucherTypeExtras : APIClass
    {
        /// <summary>
        /// Only errors from the save reach the result; Object and Success stay unset.
        /// </summary>
        public static Result<VoucherTypeExtra> Edit(Provider<VoucherTypeExtra> provider)
        {
            Result<VoucherTypeExtra> r = new();

            VoucherTypeExtra obj = provider.Object;

            DataChange dc = obj.SaveChanges();
            if (dc.HasErrors)
            {
                r.MergeItems(dc);
            }

            return r;
        }

        /// <summary>
        /// Returns null when the channel is allowed. EAFDS fails when the machine sign is
        /// NotApplicable; IAPR and Provider fail only when MyData does not support the type. Every
        /// other channel passes.
        /// </summary>
        public static ResultItem Validate_TransmissionChannel(VoucherType voucherType,
            TransmissionChannelEnum transmissionChannel)
        {
            ResultItem r = default;

            if (transmissionChannel == TransmissionChannelEnum.EAFDS &&
                voucherType.vtyp_machine_sign == MachineSignOptionEnum.NotApplicable)
                return new ResultItem("EAFDS use is not applicable for this voucher type");

            if (transmissionChannel == TransmissionChannelEnum.IAPR || transmissionChannel == TransmissionChannelEnum.Provider)
            {
                r = Validate_SupportMyData(voucherType);
                if (r != null) 
                    return r;
            }

            return null;
        }

        public static ResultItem Validate_SupportMyData(VoucherType voucherType)
        {
            MyDataSupported mydataSupported = voucherType.MyDataSupported();
            if (mydataSupported == MyDataSupported.NotSupportedVoucherType)
                return new ResultItem("MyDATA is not supported for this voucher type");

            return null;
        }

        /// <summary>
        /// Reads the shared voucher type rows (user_id IS NULL) once. For each Options row, it
        /// upserts one VoucherTypeExtra per voucher type for that row's user, matched by
        /// VoucherTypeCode, so a rerun updates records instead of duplicating them. On a server,
        /// the options are those of the given user or of every user; otherwise, only the row
        /// without a user. AddUserIdVersionIdColumns is called on each table before it is read.
        /// </summary>
        public static void InsertVoucherTypeExtraRecords(string cstring, string userid = null)
        {
            conn.AddUserIdVersionIdColumns(null, "VoucherTypes", cstring, null);
            Dict[] qjourn = conn.SelectLocalRecords("VoucherTypes", "user_id IS NULL", null, null, cstring);

            //data migration for transmissionchannel
            conn.AddUserIdVersionIdColumns(null, "Options", cstring, null);
            IEnumerable<Options> options;
            if (conn.IsConnServer)
                options = conn.ORMListObject<Options>($"user_id{(userid != null ? " = @user_id" : " IS NOT NULL")}",
                    userid != null ? new tornevo.Core.Dict { { "user_id", userid } } : null,
                    null, cstring);
            else
                options = conn.ORMListObject<Options>("user_id IS NULL", null, null, cstring);

            conn.AddUserIdVersionIdColumns(null, "VoucherTypeExtra", cstring, null);

            foreach (Options option in options)
            {
                // The parameter is overwritten here, so the passed value only filters the options
                // query. A null user id makes the extras query look for records with no user and
                // leaves UserId unset.
                userid = option.UserId;
                Log.WriteAsSqlComment($"Populating VoucherTypeExtra for user_id: {option.UserId}");

                IEnumerable<VoucherTypeExtra> existing = conn.ORMListObject<VoucherTypeExtra>($"user_id {(userid != null ? "= @user_id" : " IS NULL")}",
                    userid != null ? new tornevo.Core.Dict { { "user_id", userid } } : null,
                    null, cstring);

                foreach (Dict line in qjourn)
                {
                    var vt_Code = line.Get<int>("vtyp_code");
                    var vtyp_favourite_user = line.Get<int>("vtyp_favourite_user");
                    var vtyp_machine_sign_user = line.Get<bool>("vtyp_machine_sign_user");
                    var vtyp_nostart = line.Get<string>("vtyp_nostart");
                    var vtyp_notactive_user = line.Get<bool>("vtyp_notactive_user");
                    var vtyp_ggpsid = line.Get<string>("vtyp_ggpsid", "");

                    VoucherTypeExtra extra = existing.FirstOrDefault(x => x.VoucherTypeCode == vt_Code);
                    if (extra == null)
                        extra = new VoucherTypeExtra { Code = -1 };
                    
                    extra.VoucherTypeCode = vt_Code;
                    extra.UserFavourite = vtyp_favourite_user;
                    extra.MachineSign_User = vtyp_machine_sign_user;
                    extra.StartNumberInitSeries = vtyp_nostart;
                    extra.vtxt_notactive_user = vtyp_notactive_user;
                    extra.vtxt_ggpsid = vtyp_ggpsid;
                    if (userid != null)
                        extra.UserId = userid;
                    // A new record takes the default transmission channels, as version 2.04.18
                    // gave every record that existed then.
                    if (extra.Code == -1)
                        extra.SetDefault(true);
                    DataChange dc = extra.SaveChanges(false, false, false, cstring);
                }
            }
        }

        /// <summary>
        /// Channels are checked against the VoucherType reached through GetExtra, not against
        /// voucherType itself; if none is found, only an error is returned. Passing channels keep
        /// their input order, and each failing one adds its item. Example: [EAFDS, IAPR] for a type
        /// whose machine sign is NotApplicable and that MyData supports yields Object [IAPR] and
        /// one EAFDS item.
        /// </summary>
        public static Result<TransmissionChannelEnum[]> ValidateDatasource(VoucherType voucherType,
            TransmissionChannelEnum[] mydataproviders)
        {
            Result<TransmissionChannelEnum[]> r = new();
            List<TransmissionChannelEnum> list = new();

            VoucherType extraVoucherType = voucherType.GetExtra()?.VoucherType;
            if (extraVoucherType == null)
            {
                r.AddError("VoucherType not found");
                return r;
            }

            foreach (var mydataprovider in mydataproviders)
            {
                ResultItem item = Validate_TransmissionChannel(extraVoucherType, mydataprovider);
                if (item != null)
                    r.AddItem(item);
                else
                    list.Add(mydataprovider);
            }

            r.Object = list.ToArray();

            return r;
        }
        

        /// <summary>
        /// Returns the entries of transmissionChannel that are absent from list, in order and with
        /// repeats kept; list [IAPR] against [IAPR, Provider] gives [Provider]. When nothing is
        /// missing, or transmissionChannel is null, Object stays unset.
        /// </summary>
        public static Result<TransmissionChannelEnum[]> MissingItems(TransmissionChannelEnum[] list, TransmissionChannelEnum[] transmissionChannel)
        {
            Result<TransmissionChannelEnum[]> r = new();

            var missing = transmissionChannel?.Where(x => !list.Contains(x)).ToList();
            if (missing?.Count > 0)
                r.Object = missing.ToArray();

            return r;
        }
    }
}

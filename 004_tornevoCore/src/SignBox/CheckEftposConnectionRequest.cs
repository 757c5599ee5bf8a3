/*
 * Builds the request packets for an EFTPOS connection command and holds its reply type.
 * CheckEftposConnectionRequestCommon joins these parts with "/" and adds a closing "/": its own
 * request code, ParameterType, Index and the numeric PosCheckType (empty when null). The Pair
 * variant always sends Echoing. The Check variant sends null, so its last field is empty. Both
 * hand 13 and 13 to DeviceCommandRequest. The response adds no fields and returns the base tokens
 * as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Utils;

namespace tornevo.Core.SignBox
{
    public abstract class CheckEftposConnectionRequestCommon : DeviceCommandRequest
    {
        public int Index { get; set; } = 0;
        /// <summary>
        /// A null code argument falls back to the class's own static code before it reaches the
        /// base constructor.
        /// </summary>
        public CheckEftposConnectionRequestCommon(string[] _requestCode, EftPosCheckEnum? posCheckType) : base(_requestCode ?? requestCode, 13, 13)
        {
            this.PosCheckType = posCheckType;
        }
        public EftPosCheckEnum? PosCheckType { get; set; }
        private static string[] requestCode { get; } = new string[] { "\\" };

        public override string SerializeRequestPacket()
        {
            // Field order is fixed: code, ParameterType, Index, check type. A null PosCheckType
            // still takes a slot as an empty string, so the field count stays the same.
            List<string> list0 = new List<string>()
                .Concat(requestCode)
                .Concat(new[]
                {
                    this.ParameterType.ToString(),
                    this.Index.ToString(),
                    this.PosCheckType.HasValue ? ((int)this.PosCheckType.Value).ToString() : ""
                }).ToList();

            // Padding runs only when Reserved is set. The helper gets the list, 100, 4 and an
            // empty filler string.
            if (this.Reserved != null)
            {
                Utils.AddItemsUntilTotalNumberIsX(list0, 100, 4, "");
            }
            // Parts A, B and C become "A/B/C/", since the join adds no closing separator of its
            // own.
            return TextUtils.ToText(list0, "/") + "/";
        }
    }
    public class CheckEftposConnectionRequestPair : CheckEftposConnectionRequestCommon
    {
        public CheckEftposConnectionRequestPair() : base(requestCode, EftPosCheckEnum.Echoing)
        {
        }
        private static string[] requestCode { get; } = new string[] { "\\" };
    }
    public class CheckEftposConnectionRequestCheck : CheckEftposConnectionRequestCommon
    {
        public CheckEftposConnectionRequestCheck() : base(requestCode, default(EftPosCheckEnum?))
        {
        }
        private static string[] requestCode { get; } = new string[] { "\\" };
    }
    public class CheckEftposConnectionResponse : DeviceCommandResponse
    {
        public CheckEftposConnectionResponse() : base()
        {

        }
        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            return tokens;
        }
    }
}

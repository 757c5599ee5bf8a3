/*
 * Builds the request that asks the device for a key over a range of Z numbers. The packet carries
 * the first request code, ParameterType, StartZ and EndZ, joined with "/" and ending in "/".
 * Padding is added when Reserved is set.
 */
using tornevo.Core.API.Utils;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.SignBox
{
    public class GetGsisAesKeyRequest : DeviceCommandRequest
    {
        public int StartZ { get; set; }
        public int EndZ { get; set; }
        public GetGsisAesKeyRequest() : this(null, null)
        {
        }
        /// <summary>
        /// A null start or end leaves that property at its default of 0. So the parameterless
        /// constructor sends "0" for both bounds.
        /// </summary>
        public GetGsisAesKeyRequest(int? startZ, int? endZ) : base(new string[] { "\\" }, 14, 15)
        {
            if (startZ != null) this.StartZ = startZ.Value;
            if (endZ != null) this.EndZ = endZ.Value;
        }
        public override string SerializeRequestPacket()
        {
            // FirstOrDefault gives null when RequestCode is empty, and the packet then begins with
            // that null element.
            List<string> list0 = new List<string>() { this.RequestCode?.FirstOrDefault(), this.ParameterType.Value.ToString(), this.StartZ.ToString(), this.EndZ.ToString() };

            if (this.Reserved != null)
            {
                Utils.AddItemsUntilTotalNumberIsX(list0, 100, 11, "");
            }
            return TextUtils.ToText(list0, "/") + "/";
        }
    }
}

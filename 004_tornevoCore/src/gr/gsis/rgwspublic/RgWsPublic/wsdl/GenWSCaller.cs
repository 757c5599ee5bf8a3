using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace gr.gsis.rgwspublic.RgWsPublic.wsdl
{
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="RgWsPublicInputRtBase", Namespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl")]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(RgWsPublicInputRtUser))]
	public partial class RgWsPublicInputRtBase {
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="RgWsPublicInputRtUser", Namespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl")]
	public partial class RgWsPublicInputRtUser : RgWsPublicInputRtBase {
		
		private string afmCalledByField;
		private string afmCalledForField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
		public string afmCalledBy {
			get {
				return this.afmCalledByField;
			}
			set {
				this.afmCalledByField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
		public string afmCalledFor {
			get {
				return this.afmCalledForField;
			}
			set {
				this.afmCalledForField = value;
			}
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="RgWsPublicBasicRtBase", Namespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl")]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(RgWsPublicBasicRtUser))]
	public partial class RgWsPublicBasicRtBase {
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="RgWsPublicBasicRtUser", Namespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl")]
	public partial class RgWsPublicBasicRtUser : RgWsPublicBasicRtBase {
		
		private string afmField;
		
		private System.Nullable<System.DateTime> stopDateField;
		
		private string postalAddressNoField;
		
		private string doyDescrField;
		
		private string doyField;
		
		private string onomasiaField;
		
		private string legalStatusDescrField;
		
		private System.Nullable<System.DateTime> registDateField;
		
		private string deactivationFlagField;
		
		private string deactivationFlagDescrField;
		
		private string postalAddressField;
		
		private string firmFlagDescrField;
		
		private string commerTitleField;
		
		private string postalAreaDescriptionField;
		
		private string INiFlagDescrField;
		
		private string postalZipCodeField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
		public string afm {
			get {
				return this.afmField;
			}
			set {
				this.afmField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
		public System.Nullable<System.DateTime> stopDate {
			get {
				return this.stopDateField;
			}
			set {
				this.stopDateField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(2))]
		public string postalAddressNo {
			get {
				return this.postalAddressNoField;
			}
			set {
				this.postalAddressNoField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(3))]
		public string doyDescr {
			get {
				return this.doyDescrField;
			}
			set {
				this.doyDescrField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(4))]
		public string doy {
			get {
				return this.doyField;
			}
			set {
				this.doyField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(5))]
		public string onomasia {
			get {
				return this.onomasiaField;
			}
			set {
				this.onomasiaField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(6))]
		public string legalStatusDescr {
			get {
				return this.legalStatusDescrField;
			}
			set {
				this.legalStatusDescrField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(7))]
		public System.Nullable<System.DateTime> registDate {
			get {
				return this.registDateField;
			}
			set {
				this.registDateField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(8))]
		public string deactivationFlag {
			get {
				return this.deactivationFlagField;
			}
			set {
				this.deactivationFlagField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(9))]
		public string deactivationFlagDescr {
			get {
				return this.deactivationFlagDescrField;
			}
			set {
				this.deactivationFlagDescrField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(10))]
		public string postalAddress {
			get {
				return this.postalAddressField;
			}
			set {
				this.postalAddressField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(11))]
		public string firmFlagDescr {
			get {
				return this.firmFlagDescrField;
			}
			set {
				this.firmFlagDescrField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(12))]
		public string commerTitle {
			get {
				return this.commerTitleField;
			}
			set {
				this.commerTitleField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(13))]
		public string postalAreaDescription {
			get {
				return this.postalAreaDescriptionField;
			}
			set {
				this.postalAreaDescriptionField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(14))]
		public string INiFlagDescr {
			get {
				return this.INiFlagDescrField;
			}
			set {
				this.INiFlagDescrField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(15))]
		public string postalZipCode {
			get {
				return this.postalZipCodeField;
			}
			set {
				this.postalZipCodeField = value;
			}
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
	[System.Runtime.Serialization.CollectionDataContractAttribute(Name="RgWsPublicFirmActRtUserArray", Namespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl", ItemName="RgWsPublicFirmActRtUser")]
	public partial class RgWsPublicFirmActRtUserArray : System.Collections.Generic.List<RgWsPublicFirmActRtUser> {
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="RgWsPublicFirmActRtUser", Namespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl")]
	public partial class RgWsPublicFirmActRtUser : RgWsPublicFirmActRtBase {
		
		private string firmActDescrField;
		
		private string firmActKindField;
		
		private string firmActKindDescrField;
		
		private System.Nullable<decimal> firmActCodeField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
		public string firmActDescr {
			get {
				return this.firmActDescrField;
			}
			set {
				this.firmActDescrField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
		public string firmActKind {
			get {
				return this.firmActKindField;
			}
			set {
				this.firmActKindField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
		public string firmActKindDescr {
			get {
				return this.firmActKindDescrField;
			}
			set {
				this.firmActKindDescrField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(3))]
		public System.Nullable<decimal> firmActCode {
			get {
				return this.firmActCodeField;
			}
			set {
				this.firmActCodeField = value;
			}
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="RgWsPublicFirmActRtBase", Namespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl")]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(RgWsPublicFirmActRtUser))]
	public partial class RgWsPublicFirmActRtBase {
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="GenWsErrorRtBase", Namespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl")]
	[System.Runtime.Serialization.KnownTypeAttribute(typeof(GenWsErrorRtUser))]
	public partial class GenWsErrorRtBase {
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="GenWsErrorRtUser", Namespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl")]
	public partial class GenWsErrorRtUser : GenWsErrorRtBase {
		
		private string errorDescrField;
		
		private string errorCodeField;
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
		public string errorDescr {
			get {
				return this.errorDescrField;
			}
			set {
				this.errorDescrField = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=(1))]
		public string errorCode {
			get {
				return this.errorCodeField;
			}
			set {
				this.errorCodeField = value;
			}
		}
	}
}

/*
 * Bit flags for special settings capabilities. Each of three areas has a view bit and an edit bit.
 * A Capability attribute ties each bit to a permission type and a name equal to the member name.
 * Several capabilities combine into one value by OR.
 */
namespace tornevo.Core.ORM.Model;

using API.Authentication;

[Flags]
public enum SpecialCapEnum {
	CAP_SPECIAL_NONE = 0,
	[Capability(PermissionTypeEnum.View, "CAP_SPECIAL_SETTINGS_COMPANYDATA_V", null, null)]  CAP_SPECIAL_SETTINGS_COMPANYDATA_V = 0b00_0000_0001,
	[Capability(PermissionTypeEnum.Edit, "CAP_SPECIAL_SETTINGS_COMPANYDATA_E", null, null)]  CAP_SPECIAL_SETTINGS_COMPANYDATA_E = 0b00_0000_0010,
	[Capability(PermissionTypeEnum.View, "CAP_SPECIAL_SETTINGS_CREDENTIALS_V", null, null)]  CAP_SPECIAL_SETTINGS_CREDENTIALS_V = 0b00_0000_0100,
	[Capability(PermissionTypeEnum.Edit, "CAP_SPECIAL_SETTINGS_CREDENTIALS_E", null, null)]  CAP_SPECIAL_SETTINGS_CREDENTIALS_E = 0b00_0000_1000,
	[Capability(PermissionTypeEnum.View, "CAP_SPECIAL_SETTINGS_INVOICETYPES_V", null, null)] CAP_SPECIAL_SETTINGS_INVOICETYPES_V = 0b00_0001_0000,
	[Capability(PermissionTypeEnum.Edit, "CAP_SPECIAL_SETTINGS_INVOICETYPES_E", null, null)] CAP_SPECIAL_SETTINGS_INVOICETYPES_E = 0b00_0010_0000,

	/// <summary>
	/// All six bits: 1 + 2 + 4 + 8 + 16 + 32 = 63.
	/// </summary>
	CAP_SPECIAL_SETTINGS_ALL = CAP_SPECIAL_SETTINGS_COMPANYDATA_V | CAP_SPECIAL_SETTINGS_COMPANYDATA_E | CAP_SPECIAL_SETTINGS_CREDENTIALS_V | CAP_SPECIAL_SETTINGS_CREDENTIALS_E | CAP_SPECIAL_SETTINGS_INVOICETYPES_V
	                         | CAP_SPECIAL_SETTINGS_INVOICETYPES_E, // EXCLUDE CAP_SPECIAL_SETTINGS_NOPRIMARYUSER

	/// <summary>
	/// Company data view, credentials view and edit, and invoice types view: 1 + 4 + 8 + 16 = 29.
	/// This leaves out both edit bits for company data and invoice types, so it is a subset of
	/// CAP_SPECIAL_SETTINGS_ALL.
	/// </summary>
	CAP_SPECIAL_SETTINGS_NOPRIMARYUSER = CAP_SPECIAL_SETTINGS_COMPANYDATA_V | CAP_SPECIAL_SETTINGS_CREDENTIALS_V | CAP_SPECIAL_SETTINGS_CREDENTIALS_E | CAP_SPECIAL_SETTINGS_INVOICETYPES_V
}

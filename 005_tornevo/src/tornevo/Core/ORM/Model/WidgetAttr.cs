/*
 * Widget option flags: two hide bits and three link actions. Each link action carries an icon name
 * and a position through LinkDetails.
 */
namespace tornevo.Core.ORM.Model;

[Flags]
public enum WidgetAttr
{
	None = 0,
	HideFull = (1 << 0),
	HideHalf = (1 << 1),

	[LinkDetails("copy", LinkToValuePosition.After)]
	CopyToClipboard = (1 << 2),

	[LinkDetails("box-arrow-up-right", LinkToValuePosition.Same)]
	OpenLink = (1 << 3),

	[LinkDetails("trash", LinkToValuePosition.After)]
	DeleteLink = (1 << 4),
}

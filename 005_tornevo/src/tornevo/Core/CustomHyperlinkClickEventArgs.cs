/*
 * Carries the link text of a clicked custom hyperlink to event handlers.
 */
namespace tornevo.Core
{
	public  class CustomHyperlinkClickEventArgs : EventArgs
	{
		public string Link { get; set; }

		public CustomHyperlinkClickEventArgs(string link)
		{
			Link = link;
		}
	}
}

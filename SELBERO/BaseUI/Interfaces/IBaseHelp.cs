/*
 * Settable help context identifier and help anchor.
 */
namespace SELBERO.BaseUI.Interfaces
{
	public interface IBaseHelp
	{
        string HelpContextId { get; set; }
		string HelpAnchor { get; set; }
	}
}

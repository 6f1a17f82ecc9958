/*
 * Grid window for log entries; it only installs an EmLogEntries manager as Em before the generic
 * grid initialisation runs.
 */
using FenviTec.Publisher.Data.Entities;

using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.Windows
{
	public class UcGvLogEntriesWindow : UcGvWindow<LogEntries, LogEntriesLogEntry>
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnInit(object sender, System.EventArgs e)
		{
			Em = new EmLogEntries();
			
			base.OnInit(sender, e);
		}
	}
}

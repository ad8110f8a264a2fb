using System;
using System.Windows.Forms;

namespace Dalrilin
{
	/// <summary>
	/// Same signature as EventHandler, so ordinary event handler methods fit.
	/// </summary>
	public delegate void	OpFunction(object sender, EventArgs e);

	/// <summary>
	/// Describes mode of using ListView
	/// </summary>
	public enum ListStateEnum	{View=0, Choose, Add, Edit};
}

using System;
using System.Web.UI;
using ChatServer.CustomControls;

namespace EvroTra.menu
{
	/// <summary>
	/// Date picker user control (menu/DateControl.ascx): an ITPCalendar whose picked date, as
	/// dd-MMM-yyyy, is CalendarDate.
	/// </summary>
	public class DateControl : UserControl
	{
		protected ITPCalendar ITPCalendar1;

		public string CalendarDate
		{
			get { return ITPCalendar1.SelectedDate; }
			set { ITPCalendar1.SelectedDate = value; }
		}
	}
}

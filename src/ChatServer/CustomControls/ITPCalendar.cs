using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ChatServer.CustomControls
{
	/// <summary>
	/// A read-only textbox with a button that shows a hidden calendar. Picking a date writes it
	/// into the textbox and hides the calendar again. INamingContainer keeps child ids unique when
	/// several of these are on one page.
	/// </summary>
	public class ITPCalendar : System.Web.UI.Control, System.Web.UI.INamingContainer  
	{

		override protected void CreateChildControls()
		{
			Controls.Add(new LiteralControl("<table><tr><td>"));

			// Create and manage a textbox
			textBox = new TextBox();
			textBox.Width = 125;
			// Read-only so the date can only come from the calendar.
			textBox.ReadOnly = true;
			Controls.Add(textBox);

			//create and manage a button
			button = new Button();
			button.Text = "?";
			button.Width =20;
			// OnBubbleEvent matches this command name to raise the public Click event.
			button.CommandName = "Click";
			button.Click += new EventHandler(button_Click);
			Controls.Add(button);
			
			// create and manage a calendar
			calendar = new Calendar();
			calendar.Visible = false;
			calendar.SelectionChanged += new EventHandler(calendar_SelectionChanged);
			Controls.Add(calendar);
			Controls.Add(new LiteralControl("</td></tr></table>"));	
		}

		#region events
		public event System.EventHandler Click;

		private void button_Click(object sender, System.EventArgs e)
		{
			calendar.Visible = true;
		}


		private void calendar_SelectionChanged(object sender, System.EventArgs e)
		{
			// Gives a two-digit day, abbreviated month name and four-digit year, with month names
			// in the current culture.
			textBox.Text = calendar.SelectedDate.ToString ("dd-MMM-yyyy");
			calendar.Visible = false;
		}

		/// <summary>
		/// Returns false, so the command keeps bubbling to parent controls after Click is raised.
		/// </summary>
		protected override bool OnBubbleEvent(object source, EventArgs e)
		{
			bool handled=false;

			if(e is CommandEventArgs)
			{
				CommandEventArgs ce=(CommandEventArgs) e;
				if(ce.CommandName=="Click")
					OnClick(ce);			
			}
			return handled;
		}

		protected virtual void OnClick(EventArgs e)
		{
			if(Click!= null)
				Click(this,e);		
		}
		
		#endregion

		#region NonVisual Property

		// The date selected in the Calendar
		public string SelectedDate
		{
			get 
			{ 
				EnsureChildControls();			// ensure the child controls are accessible
				return textBox.Text; 			// return the text displayed in the textbox
			}
			set
			{
				EnsureChildControls();			// ensure the child controls are accessible
				textBox.Text = value; 			// set the text displayed in the textbox
			}

		}
			
		#endregion		

		#region local_variables

		// these 3 variables will represent the child controls of this one..
		private TextBox textBox;
		
		private Button button;
	
		private Calendar calendar;

		private string _selectedDate=string.Empty;
		#endregion	
	
	}
}

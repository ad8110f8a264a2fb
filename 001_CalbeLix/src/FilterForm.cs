/*
 * Builds a modal filter dialog from a ColumnColection and turns the user's choices into a
 * condition string. The constructor adds one 30-pixel row panel for each Filtrable column, and the
 * control type in each row is chosen by the column's CLR type name. Each row object is also kept
 * in a FilterControlCollection in column order. OpenFilter shows the dialog and, on OK, passes a
 * growing query through every row so that each can append its condition joined with AND. The
 * public filter field must be assigned before OpenFilter runs, because nothing here sets it. The
 * static tabnr counter is shared by all forms and rows, so TabIndex values keep rising in creation
 * order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalrilin
{
	public class FilterForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Incremented for every panel and input created, so each one gets a higher TabIndex than
		/// the one created before it.
		/// </summary>
		private static int tabnr=0;

		/// <summary>
		/// Captured once when the form is built and handed to each DateControl, so the current day,
		/// month and year ranges are measured from this moment, not from when OK is pressed.
		/// </summary>
		public DateTime now=DateTime.Now;
		private FilterControlCollection filters;
		public Filter filter;
		public FilterForm(ColumnColection Columns)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Y position of the next row: the first row is at 5, and each filtrable column adds
			// 30.
			int posXY=5;
			filters=new FilterControlCollection();
			foreach (Column col in Columns) {
				if (col.Filtrable) {
					// A filtrable column whose type matches no case gets no row, but posXY still
					// advances below, so it leaves an empty 30-pixel gap.
					switch (col.Type.ToString()) {
					case "System.String":
						FilterForm.TextControl t=new FilterForm.TextControl();
						t.Create(posXY,col.Name,col.Caption);
						this.Controls.Add(t.FilterPanel);
						this.filters.Add(t);
						break;
					case "System.Decimal":
						FilterForm.NumberControl n=new FilterForm.NumberControl();
						n.Create(posXY,col.Name,col.Caption);
						this.Controls.Add(n.FilterPanel);
						this.filters.Add(n);
						break;
					case "System.Double":
						FilterForm.NumberControl n2=new FilterForm.NumberControl();
						n2.Create(posXY,col.Name,col.Caption);
						this.Controls.Add(n2.FilterPanel);
						this.filters.Add(n2);
						break;
					case "System.Int64":
						FilterForm.NumberControl n3=new FilterForm.NumberControl();
						n3.Create(posXY,col.Name,col.Caption);
						this.Controls.Add(n3.FilterPanel);
						this.filters.Add(n3);
						break;
					case "System.Int32":
						FilterForm.NumberControl n4=new FilterForm.NumberControl();
						n4.Create(posXY,col.Name,col.Caption);
						this.Controls.Add(n4.FilterPanel);
						this.filters.Add(n4);
						break;
					case "System.Int16":
						// An Int16 column that has Posibilities gets a drop-down list of those
						// names instead of number boxes. The break inside the if skips the
						// NumberControl that follows.
						if (col.Posibilities!=null) {
							FilterForm.EnumControl n6=new FilterForm.EnumControl();
							n6.Create(posXY,col.Name,col.Caption);
							n6.AddNames(col.Posibilities);
							this.Controls.Add(n6.FilterPanel);
							this.filters.Add(n6);
							break;
						}
						FilterForm.NumberControl n5=new FilterForm.NumberControl();
						n5.Create(posXY,col.Name,col.Caption);
						this.Controls.Add(n5.FilterPanel);
						this.filters.Add(n5);
						break;
					case "System.DateTime":
						FilterForm.DateControl d=new FilterForm.DateControl();
						d.now=now;
						d.Create(posXY,col.Name,col.Caption);
						this.Controls.Add(d.FilterPanel);
						this.filters.Add(d);
						break;
					}
					posXY+=30;
				}
			}

			// The button strip is placed directly under the last row, at the final posXY.
			Panel okcancel=new Panel();
			okcancel.Location=new Point(0,posXY);
			okcancel.Size=new Size(400,40);
			okcancel.TabIndex=tabnr++;
			okcancel.TabStop=false;
				Button b=new Button();
				b.DialogResult=System.Windows.Forms.DialogResult.OK;
				b.Location=new Point(20,3);
				b.Size=new Size(80,23);
				b.Text="Zatwierdź";
				okcancel.Controls.Add(b);

				b=new Button();
				b.DialogResult=System.Windows.Forms.DialogResult.Cancel;
				b.Location=new Point(300,3);
				b.Size=new Size(80,23);
				b.Text="Zamknij";
				okcancel.Controls.Add(b);
			this.Controls.Add(okcancel);

			this.Width=400;
			// The extra 65 pixels cover the 40-pixel button panel plus the window frame. Equal
			// minimum and maximum sizes stop the user from resizing the dialog.
			this.Height=posXY+65;
			this.MinimumSize = new Size(400, Height);
			this.MaximumSize = new Size(400, Height);
			this.FormBorderStyle=FormBorderStyle.FixedDialog;
		}
		/// <summary>
		/// On Cancel, filter.FilterString is left unchanged. On OK with every row left empty, it
		/// becomes an empty string.
		/// </summary>
		public void OpenFilter() {
			if (this.ShowDialog()==DialogResult.OK) {
				filter.FilterString=filters.GetFilterString();
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 271);
			this.KeyPreview=true;
			this.Name = "FilterForm";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(FilterForm_KeyUp);
		}
		#endregion

		/// <summary>
		/// KeyPreview, set in InitializeComponent, lets the form see keys before the focused
		/// control does. Ctrl+Enter confirms, Escape cancels, and a plain Enter is ignored here.
		/// </summary>
		private void FilterForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.Return:
					if (e.Control) {
						this.DialogResult=DialogResult.OK;
						this.Close();
					}
				break;
				case Keys.Escape:
					this.DialogResult=DialogResult.Cancel;
					this.Close();
				break;
			}
		}

		/// <summary>
		/// Base class for one row. Create builds the panel, the caption label at x 10 and the
		/// read-only operator combo at x 80. Subclasses call base.Create first, then add their own
		/// inputs and put all controls into FilterPanel. GetFilterString receives the query built
		/// so far and returns it, either extended or unchanged.
		/// </summary>
		private abstract class FilterControl {
			protected string ColumnName;
			public Panel FilterPanel;
			protected ComboBox FilterCombo;
			protected Label  FilterLabel;
			public FilterControl() {
			}

			public virtual void Create(int y, string Name, string Caption) {
				ColumnName=Name;
				FilterPanel=new Panel();
				FilterPanel.Location=new Point(0,y);
				FilterPanel.Size=new Size(400,30);
				FilterPanel.TabIndex=tabnr++;
				FilterPanel.TabStop=false;
					FilterLabel=new Label();
					FilterLabel.Location=new Point(10,3);
					FilterLabel.Size=new Size(70,30);
					FilterLabel.Text=Caption;
					FilterLabel.TabIndex=tabnr++;
					FilterLabel.TabStop=false;
					FilterCombo=new ComboBox();
					FilterCombo.DropDownStyle=ComboBoxStyle.DropDownList;
					FilterCombo.Location=new Point(80,3);
					FilterCombo.Size=new Size(80,20);
					FilterCombo.TabIndex=tabnr++;
					FilterCombo.TabStop=true;
			}
			public abstract string GetFilterString(string query);
			/// <summary>
			/// Both methods return 100 whatever the argument, so SetSizing gives every label and
			/// combo a width of 100.
			/// </summary>
			public int GetLabelWidth(int MinWidth) {return 100;}
			public int GetComboWidth(int MinWidth) {return 100;}
			public void	SetSize(int LabelWidth,int ComboWidth) {
				FilterCombo.Size=new Size(ComboWidth,24);
				FilterLabel.Size=new Size(LabelWidth,FilterLabel.Size.Height);
			}
		}

		#region TextControll
		private class TextControl : FilterControl {
			TextBox text;
			public TextControl()
			{
			}
			public override void Create(int y, string Name, string Caption) {
				base.Create(y,Name,Caption);
				text=new TextBox();
				text.Location=new Point(170,3);
				text.Size=new Size(200,20);
				text.TabIndex=tabnr++;
				text.TabStop=true;
				FilterCombo.Items.Add("zawiera");
				FilterCombo.Items.Add("jest równe");
				FilterCombo.Items.Add("zaczyna się od");
				FilterCombo.Items.Add("kończy się na");
				FilterCombo.SelectedIndex=0;
				FilterPanel.Controls.Add(text);
				FilterPanel.Controls.Add(FilterCombo);
				FilterPanel.Controls.Add(FilterLabel);
			}

			/// <summary>
			/// Empty text leaves the query unchanged. Single quotes are doubled so the value stays
			/// inside the SQL literal. For example, column Name with combo index 2 and text O'Brien
			/// gives "Name LIKE 'O''Brien%'". Index 0 wraps the text in %, index 1 matches it
			/// exactly, and index 3 puts % in front.
			/// </summary>
			public override string GetFilterString(string query) {
				string str=text.Text;
				if(str=="")return query;
				str=str.Replace("'","''");
				if(query!="")query+=" AND ";
				query+=ColumnName+" LIKE '";
				switch(FilterCombo.SelectedIndex) {
					case 0:query+="%"+str+"%";break;
					case 1:query+=str;break;
					case 2:query+=str+"%";break;
					case 3:query+="%"+str;break;
				}
				return query+"'";
			}
		}
		#endregion

		#region NumberControll
		private class NumberControl : FilterControl {
			TextBox num1;
			TextBox num2;

			public NumberControl()
			{
			}

			public override void Create(int y, string Name, string Caption) {
				base.Create(y,Name,Caption);
				num1=new TextBox();
				num1.Location=new Point(170,3);
				num1.Size=new Size(60,20);
				num1.TextChanged+=new System.EventHandler(num_TextChanged);
				num1.TabIndex=tabnr++;
				num1.TabStop=true;
				num2=new TextBox();
				num2.Location=new Point(240,3);
				num2.Size=new Size(60,20);
				num2.Visible=false;
				num2.TextChanged+=new System.EventHandler(num_TextChanged);
				num2.TabIndex=tabnr++;
				num2.TabStop=true;
				FilterCombo.Items.Add("równe");
				FilterCombo.Items.Add("większe od");
				FilterCombo.Items.Add("mniejsze od");
				FilterCombo.Items.Add("pomiędzy");
				FilterCombo.SelectedIndex=0;
				FilterCombo.SelectedIndexChanged+=new System.EventHandler(FilterCombo_IndexChanged);
				FilterPanel.Controls.Add(num2);
				FilterPanel.Controls.Add(num1);
				FilterPanel.Controls.Add(FilterCombo);
				FilterPanel.Controls.Add(FilterLabel);
			}
			/// <summary>
			/// Only combo index 3, the range choice, shows the second number box.
			/// </summary>
			private void FilterCombo_IndexChanged(object sender, System.EventArgs e) {
				int i=FilterCombo.SelectedIndex;
				if (i<3) {
					num2.Visible=false;
				} else {
					num2.Visible=true;
				}
			}
			/// <summary>
			/// Removes every character that is not a digit 0-9, so "12a3" becomes "123" and minus
			/// signs are dropped. Setting Text raises TextChanged again, but that second pass finds
			/// nothing to remove. The caret is put back at its old position.
			/// </summary>
			private void num_TextChanged(object sender, System.EventArgs e) {
				char[] allowd={'0','1','2','3','4','5','6','7','8','9'};
				TextBox box=(TextBox)sender;
				int selIndex=box.SelectionStart;
				string txt=box.Text;
				string str="";
				for(int i=0;i<txt.Length;i++) {
					for(int j=0;j<allowd.Length;j++) {
						if(txt[i]==allowd[j]) {str+=txt[i];break;}
					}
				}
				box.Text=str;
				box.SelectionStart=selIndex;
			}
			/// <summary>
			/// The row is skipped if the first box is empty, or if the range choice is selected and
			/// the second box is empty. With index 1 and 5 entered, the result is "Amount&gt;5".
			/// With index 3 and the values 10 and 20, the result is "Amount&gt;=10 AND
			/// Amount&lt;=20", with both ends included.
			/// </summary>
			public override string GetFilterString(string query) {
				string[] param={"=",">","<"};
				int i=FilterCombo.SelectedIndex;
				if(num1.Text=="")return query;
				if(i==3 && num2.Text=="")return query;
				long j=long.Parse(num1.Text);
				if(query!="")query+=" AND ";
				query+=ColumnName;
				if(i<3) {
					query+=param[i]+j;
				} else {
					long k=long.Parse(num2.Text);
					query=query+">="+j+" AND "+ColumnName+"<="+k;
				}
				return query;
			}
		}
		#endregion

		#region EnumControll
		private class EnumControl : FilterControl {
			ComboBox combo;
			public EnumControl()
			{
			}

			public override void Create(int y, string Name, string Caption) {
				base.Create(y,Name,Caption);
				this.combo=new ComboBox();
				combo.Dock=System.Windows.Forms.DockStyle.None;
				combo.Location=new Point(170,3);
				combo.Size=new Size(100,20);
				FilterCombo.Items.Add("równy");
				FilterCombo.SelectedIndex=0;
				FilterPanel.Controls.Add(combo);
				FilterPanel.Controls.Add(FilterCombo);
				FilterPanel.Controls.Add(FilterLabel);
			}
			/// <summary>
			/// A catch-all entry is inserted at index 0, so the names move up by one place.
			/// GetFilterString subtracts 1 to get the stored value back. With names {"a","b"},
			/// choosing "b" (index 2) gives "Col=1", and index 0 adds nothing.
			/// </summary>
			public void AddNames(string[] names) {
				combo.Items.Add("Wszystkie");
				for(int i=0;i<names.Length;i++) {
					combo.Items.Add(names[i]);
				}
				combo.SelectedIndex=0;
			}
			public override string GetFilterString(string query) {
				int num=combo.SelectedIndex;
				if(num==0)return query;		
				if(query!="")query+=" AND ";
				query=query+ColumnName+"="+(num-1);
				return query;
			}
		}
		#endregion


		#region DateControll
		private class DateControl : FilterControl {
			public DateTime now;
			DateTimePicker date1;
			DateTimePicker date2;

			public DateControl()
			{
			}

			public override void Create(int y, string Name, string Caption) {
				base.Create(y,Name,Caption);
				date1=new DateTimePicker();
				date1.Dock=System.Windows.Forms.DockStyle.None;
				date1.Format=DateTimePickerFormat.Custom;
				date1.Location=new Point(170,3);
				date1.Size=new Size(100,20);
				date1.Visible=false;
				date2=new DateTimePicker();
				date2.Dock=System.Windows.Forms.DockStyle.None;
				date2.Format=DateTimePickerFormat.Custom;
				date2.Location=new Point(280,3);
				date2.Size=new Size(100,20);
				date2.Visible=false;
				FilterCombo.Items.Add("wszystkie");
				FilterCombo.Items.Add("bieżący dzień");
				FilterCombo.Items.Add("bieżący miesiąc");
				FilterCombo.Items.Add("bieżący rok");
				FilterCombo.Items.Add("dowolny dzień");
				FilterCombo.Items.Add("dowolny miesiąc");
				FilterCombo.Items.Add("dowolny rok");
				FilterCombo.Items.Add("dowolny okres");
				FilterCombo.SelectedIndex=0;
				FilterCombo.SelectedIndexChanged+=new EventHandler(FilterCombo_IndexChanged);
				FilterPanel.Controls.Add(date2);
				FilterPanel.Controls.Add(date1);
				FilterPanel.Controls.Add(FilterCombo);
				FilterPanel.Controls.Add(FilterLabel);
			}
			/// <summary>
			/// Indexes 0-3 need no picker and hide both. Indexes 4-6 show only date1, formatted for
			/// a day, a month or a year (the latter two with up-down arrows). Index 7 shows both
			/// pickers for a custom period.
			/// </summary>
			private void FilterCombo_IndexChanged(object sender, System.EventArgs e) {
				int i=FilterCombo.SelectedIndex;
				if (i<4) {
					date1.Visible=false;
					date2.Visible=false;
					return;
				} else {
					date1.Visible=true;
					date2.Visible=false;
				}
				switch (i) {
					case 4:
						date1.CustomFormat="yyy-MM-dd";
						date1.ShowUpDown=false;
					break;
					case 5:
						date1.CustomFormat="yyy-MMMM";
						date1.ShowUpDown=true;
					break;
					case 6:
						date1.CustomFormat="yyy";
						date1.ShowUpDown=true;
					break;
					case 7:
						date1.CustomFormat="yyy-MM-dd";
						date1.ShowUpDown=false;
						date2.CustomFormat="yyy-MM-dd";
						date2.Visible=true;
					break;
				}
			}
			/// <summary>
			/// Each choice from 1 to 7 is reduced to a half-open range [from, to). Subtracting
			/// TimeOfDay gives midnight. AddDays(1-Day) moves to the first of the month, and
			/// AddMonths(1-Month) moves further back to the first of January. to is then one day,
			/// one month or one year later. For index 7, to is date2 itself, so date2's day is
			/// excluded. ToShortDateString drops the time and uses the current culture's date
			/// format.
			/// </summary>
			public override string GetFilterString(string query) {
				int n=FilterCombo.SelectedIndex;
				if(n==0)return query;
				if(query!="")query+=" AND ";
				DateTime from=DateTime.MinValue;
				DateTime to=DateTime.MaxValue;
				switch(n) {
					case 1:
						from=now.Subtract(now.TimeOfDay);
						to=from.AddDays(1);
					break;
					case 2:
						from=now.Subtract(now.TimeOfDay);
						from=from.AddDays(1-from.Day);
						to=from.AddMonths(1);
					break;
					case 3:
						from=now.Subtract(now.TimeOfDay);
						from=from.AddDays(1-from.Day);
						from=from.AddMonths(1-from.Month);
						to=from.AddYears(1);
					break;
					case 4:
						from=date1.Value;
						to=from.AddDays(1);
					break;
					case 5:
						from=date1.Value.AddDays(1-date1.Value.Day);
						to=from.AddMonths(1);
					break;
					case 6:
						from=date1.Value.AddDays(1-date1.Value.Day);
						from=from.AddMonths(1-from.Month);
						to=from.AddYears(1);
					break;
					case 7:
						from=date1.Value;
						to=date2.Value;
					break;
				}
				query=query+ColumnName+">='"+from.ToShortDateString()+"'";
				query=query+" AND "+ColumnName+"<'"+to.ToShortDateString()+"'";
				return query;
			}
		}
		#endregion
		/// <summary>
		/// Singly linked list that always ends in an empty node. Add walks to that empty node,
		/// stores the row in it and appends a fresh empty node. Every loop stops at the node whose
		/// next is null, so it never touches the empty node's here. Rows keep the order in which
		/// they were added.
		/// </summary>
		private class FilterControlCollection {
			class Lista {
				public FilterControl here;
				public Lista next;
				public Lista()
				{
				}
			};
			Lista first;

			public FilterControlCollection()
			{
				first=new Lista();
			}

			public void Add(FilterControl fc) {
				Lista this_l=first;
				while(this_l.next!=null)this_l=this_l.next;
				this_l.here=fc;
				this_l.next=new Lista();
			}
			public void SetSizing() {
				int LabelWidth=0;
				int ComboWidth=0;
				Lista this_l=first;
				while(this_l.next!=null) {
					LabelWidth=this_l.here.GetLabelWidth(LabelWidth);
					ComboWidth=this_l.here.GetComboWidth(ComboWidth);
					this_l=this_l.next;
				}
				this_l=first;
				while(this_l.next!=null) {
					this_l.here.SetSize(LabelWidth,ComboWidth);
					this_l=this_l.next;
				}
			}
			/// <summary>
			/// Starts from an empty string so the first row that adds a condition does not prefix "
			/// AND ". Rows with no input pass the query through unchanged.
			/// </summary>
			public string GetFilterString() {
				string query="";
				Lista this_l=first;
				while(this_l.next!=null) {
					query=this_l.here.GetFilterString(query);
					this_l=this_l.next;
				}
				return query;
			}
		}
	}
}

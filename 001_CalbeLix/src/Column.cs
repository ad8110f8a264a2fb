using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace Dalrilin {
	/// <summary>
	/// One data column: where it comes from, how it is displayed, and the control it is bound to.
	/// </summary>
	public class Column {
		///<summary>Order Column inside grid</summary>
		public int Number;

		///<summary>Caption of column header</summary>
		public string Caption;

		///<summary>Column name in the default data table</summary>
		public string Name;

		///<summary>Name of table in witch is this column</summary>
		public string Table;

		///<summary>Display width</summary>
		public int Width;

		///<summary>Default display width</summary>
		public int DefWidth;

		///<summary>Padding cell in cell's content</summary>
		public int CellPadding;

		///<summary>Array of possible cell's value</summary>
		public string[] Posibilities;

		///<summary>ImageList for images</summary>
		public ImageList Images;

		///<summary>Can be used for filtering datas</summary>
		public bool Filtrable;

		///<summary>Type in default data</summary>
		public Type Type;

		///<summary>Font used for value in column</summary>
		public Font Font;

		///<summary>DataExpost to Controll Form</summary>
		public DataExpose DataView;

		///<summary>Simple Regular expression format</summary>
		public string RegExpPattern;

		///<summary>String format in .NET</summary>
		public string StringFormat;

		///<summary>Aligment in column's cell</summary>
		public System.Drawing.StringAlignment StringAlignment;

		///<summary>Is data should refresh while writing</summary>
		public bool RealTimeRefresh;

		///<summary>Filter used in drill or exporting data</summary>
		public Filter ChildFilter;
		///<summary>Name for Filter used in drill or exporting data</summary>
		public string ChildFilterName;

		public Column() {
		}
	}

	/// <summary>
	/// Columns in the order they were added. Relations holds the joins used to build the FROM
	/// expression.
	/// </summary>
	public class ColumnColection:System.Collections.CollectionBase {
		public RelationCollection Relations;
		public string MainTableName;

		public ColumnColection() {
			Relations=new RelationCollection();
			Relations.mother=this;
		}
		///<summary>main Add method</summary>
		public virtual void Add(Column NewColumn) {
			// Number is the list position at the moment of adding. The int indexer looks up by
			// Number, not by position.
			NewColumn.Number=List.Count;
			// Type must be set before Add. Strings align left and every other type aligns right.
			// DateTime and Decimal also get a default format, which SetPattern can override later.
			switch (NewColumn.Type.ToString()) {
				case "System.String":
					NewColumn.StringAlignment=System.Drawing.StringAlignment.Near;
				break;
				case "System.DateTime":
					NewColumn.StringFormat="yyyy-MM-dd";
					NewColumn.StringAlignment=System.Drawing.StringAlignment.Far;
				break;
				case "System.Decimal":
					NewColumn.StringFormat="{0:C}";
					NewColumn.StringAlignment=System.Drawing.StringAlignment.Far;
				break;
				case "System.Int16":
					NewColumn.StringAlignment=System.Drawing.StringAlignment.Far;
				break;
				case "System.Int32":
					NewColumn.StringAlignment=System.Drawing.StringAlignment.Far;
				break;
				case "System.Int64":
					NewColumn.StringAlignment=System.Drawing.StringAlignment.Far;
				break;
				case "System.Single":
					NewColumn.StringAlignment=System.Drawing.StringAlignment.Far;
				break;
				case "System.Double":
					NewColumn.StringAlignment=System.Drawing.StringAlignment.Far;
				break;
				default:
					NewColumn.StringAlignment=System.Drawing.StringAlignment.Far;
				break;
			}
			List.Add(NewColumn);
		}
		///<summary>Optimized method for adding columns of obvious ametters</summary>
		public void Add(string Name, string Table, System.Type Type) {
			// Only an exact Name match counts as a duplicate. In that case a message is shown and
			// nothing is added.
			foreach (Column col in this) {
				if (Name == col.Name) {
					MessageBox.Show("Column '"+Name+"' already exist");
					return;
				}
			}
			Column NewColumn=new Column();
			NewColumn.Name=Name;
			NewColumn.Table=Table;
			NewColumn.Type=Type;
			Add(NewColumn);
		}
		///<summary>Sets display format for this column</summary>
		public void SetPattern(string Name, string StringFormat) {
			// this[Name] throws DalrilinException when the column is unknown.
			this[Name].StringFormat = StringFormat;
		}
		///<summary>Sets display format for this column with StringAligment</summary>
		public void SetPattern(string Name, string StringFormat, System.Drawing.StringAlignment StringAlignment) {
			this[Name].StringFormat = StringFormat;
			this[Name].StringAlignment = StringAlignment;
		}
		///<summary>Marks column to display with given parameters</summary>
		public void ShowColumn(string Name, string Caption, int Width, bool Filtrable, Font Font) {
			Column col=this[Name];
			col.Caption=Caption;
			col.Width=Width;
			col.DefWidth=Width;
			col.Filtrable=Filtrable;
			col.Font=Font;
		}
		///<summary>Marks column to display with given parameters</summary>
		public void SetImageColumn(string Name, string Caption, int Width, bool Filtrable, ImageList Images) {
			Column col=this[Name];
			col.Caption=Caption;
			col.Width=Width;
			col.DefWidth=Width;
			col.Filtrable=Filtrable;
			col.Images=Images;
		}
		///<summary>Associates column with DataExpose property</summary>
		public void BindColumn(bool RealTimeRefresh, string Name, System.Windows.Forms.Control DataView, string NullValue) {
			TextExpose textex = new TextExpose(DataView);
			textex.NullValue = NullValue;
			Column tableColumn=this[Name];
			if (tableColumn.StringFormat!=null) {
				textex.StringFormat = tableColumn.StringFormat;
			}
			// This compares the exact type name, so controls derived from Label keep their own
			// alignment.
			if (DataView.GetType().ToString().Equals("System.Windows.Forms.Label")) {
				if (tableColumn.StringAlignment == System.Drawing.StringAlignment.Center) {
					((Label)DataView).TextAlign=System.Drawing.ContentAlignment.TopCenter;
				}
				if (tableColumn.StringAlignment == System.Drawing.StringAlignment.Near) {
					((Label)DataView).TextAlign=System.Drawing.ContentAlignment.TopLeft;
				}
				if (tableColumn.StringAlignment == System.Drawing.StringAlignment.Far) {
					((Label)DataView).TextAlign=System.Drawing.ContentAlignment.TopRight;
				}
			}
			if (tableColumn.RegExpPattern!=null) {
				textex.SetFilter(tableColumn.RegExpPattern);
			}
			tableColumn.DataView=textex;
			tableColumn.RealTimeRefresh=RealTimeRefresh;
		}
		public void BindColumn(bool RealTimeRefresh, string Name, System.Windows.Forms.Control DataView) {
			BindColumn(RealTimeRefresh,Name,DataView,"");
		}
		///<summary>Associates column with EnumExpose property</summary>
		public void BindColumn(string Name, ComboBox DataView) {
			this[Name].DataView=new EnumExpose(DataView);
		}
		///<summary>Associates column with DateExpose property</summary>
		public void BindColumn(string Name, DateTimePicker DataView) {
			this[Name].DataView=new DateExpose(DataView);
		}
		///<summary>Associates "ID_" column with EnumExpose property and relation with dictionary index</summary>
		public void BindColumn(string Name,System.Windows.Forms.ComboBox DataView,string DataRelationIDField,string dstIDField) {
			this[Name].DataView=new EnumExpose(DataView);
			Relations.Add(DataRelationIDField,this[Name].Table,dstIDField);
			// Adds a hidden Int64 column named "MainTable.Field" that holds the foreign key. It
			// shares the combo, so its value comes from SelectedValue.
			string column=MainTableName+"."+DataRelationIDField;
			// If this column already exists, Add only shows a message, and the next line binds the
			// existing column.
			Add(column,MainTableName,System.Type.GetType("System.Int64"));
			//hiden column for update and insert
			this[column].DataView=new EnumExpose(DataView);
		}
		public void BindColumn(string Name,Instynkt DataView,string DataRelationIDField,string dstIDField) {
			this[Name].DataView=DataView;
			Relations.Add(DataRelationIDField,this[Name].Table,dstIDField);
			string column=MainTableName+"."+DataRelationIDField;
			Add(column,MainTableName,System.Type.GetType("System.Int64"));
			this[column].DataView=DataView;
		}
		/// <summary>
		/// Linear search by Number. Throws if no column has that number.
		/// </summary>
		public virtual Column this[int index] {
			get {
				foreach (Column col in this) {
					if (col.Number == index) {
						return col;
					}
				}
				string text="Try get column "+index;
				throw new DalrilinException(text+"/"+Count+" from "+MainTableName);
			}
		}

		public virtual Column this[string name] {
			get {

				// Throws on an empty collection. The qualified form uses the first column's table
				// only.
				string qualifiedName=((Column)List[0]).Table+"."+name;
				foreach (Column col in this) {
					if (name==col.Name)
						return col;
					//somthing went wrong like Log1.id is 'id' and Log1.id is 'Log1.id'
					if (qualifiedName==col.Name) {
						return col;
					}
				}
				string text="Try get column "+name;
				text=text+" from "+MainTableName;
				throw new DalrilinException(text);
			}
		}

		///<summary>Name of first visible column in  n place</summary>
		public virtual string VisibleName(int n) {
			// n is zero-based among columns with Width > 0. With widths 0, 50, 30 and n = 1, the
			// third column's name is returned.
			for (int i=0; i<Count; i++) {
				if (((Column)List[i]).Width>0)
					n--;
				if (n<0)
					return ((Column)List[i]).Name;
			}
			string text="Try get visible column "+n;
			text=text+" from "+MainTableName;
			throw new DalrilinException(text);
		}

		///<summary>First visible column number for column Name</summary>
		public virtual int VisibleNumber(string Name) {
			// Counts the visible columns before Name. A hidden column still returns the index the
			// next visible one would get.
			int n=0;
			for (int i=0; i<Count; i++) {
				if (((Column)List[i]).Name==Name)
					return n;
				if (((Column)List[i]).Width>0)
					n++;
			}
			string text="Try get column "+Name;
			text=text+" from "+MainTableName;
			throw new DalrilinException(text);
		}
		/// <summary>
		/// data is indexed by list position and needs at least Count entries.
		/// </summary>
		public void CopyToControls(object[] data,bool Editable) {
			for (int i=0; i<Count; i++) {
				Column col=((Column)List[i]);
				if (col.DataView!=null) {
					col.DataView.SetValue(data[i],col.Type);
					col.DataView.Editable=Editable;
				}
			}
		}
		public void CopyFromControls(object[] data) {
			int i=0;
			foreach (Column col in this) {
				if (col.DataView!=null) {
					// Entries for columns without a control are left as they were.
					data[i] = col.DataView.GetValue(col.Type);
				}
				i++;
			}
		}
		public class RelationCollection : System.Collections.CollectionBase {
			public ColumnColection mother;

				private class Relation {
					public string rType;
					public string mTable;
					public string mField;
					public string sTable;
					public string sField;

					public Relation(string rType,string MainTable,string MainField,string SecondTable,string SecondField) {
						this.rType=rType;
						mTable=MainTable;
						mField=MainField;
						sTable=SecondTable;
						sField=SecondField;
					}

					/// <summary>
					/// Wraps the expression built so far. "A" becomes " (A LEFT JOIN B ON
					/// A.x=B.y)", so each later relation nests around the earlier ones.
					/// </summary>
					public string BuildRelationsString(string str) {
						return " ("+str+" "+rType+" JOIN "+sTable+
								" ON "+mTable+"."+mField+"="+sTable+"."+sField+")";
					}
				}
			public virtual void Add(string mField,string sTable,string sField) {
				// MainTableName is read at the time of adding, so it must be set before binding
				// relation columns.
				List.Add(new Relation("LEFT",mother.MainTableName,mField,sTable,sField));
			}
			public virtual void Add(string mTable,string mField,string sTable,string sField) {
				List.Add(new Relation("LEFT",mTable,mField,sTable,sField));
			}
			public virtual void Add(string RelationType,string mTable,string mField,string sTable,string sField) {
				List.Add(new Relation(RelationType,mTable,mField,sTable,sField));
			}
			public string GetRelationsString(string MainTable) {
				string str=MainTable;
				foreach (Relation relation in this) {
					str=relation.BuildRelationsString(str);
				}
				return str;
			}
		}
	}
}

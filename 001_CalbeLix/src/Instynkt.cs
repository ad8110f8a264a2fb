/*
 * An autocomplete lookup that links a free-text box to a row ID in a database table. The chosen
 * row's ID is held in _index, and NullValue means no row is chosen. As the user types,
 * ControlTextChanged builds a LIKE filter over the filterable string columns and counts the
 * matches. When there are 1 to MaxItems matches, it loads them into a hidden ListBox shown under
 * the box, where arrow keys, Enter, clicks or hover pick a row that CopyToControls spreads into
 * every bound control. Setup must run SetupConnection first, then SetInstynkt, AddColumn and
 * AddRelation, then Create; SetValue and GetValue load or read the value by ID or text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace Dalrilin {
    /// <summary>
    /// Keeps two column collections in step: Columns decides which fields are searched and which
    /// controls receive row values, and Connection.Columns gets the same columns for the queries.
    /// </summary>
    public class Instynkt:DataExpose {
        /// <summary>
        /// The column bound to the typed-in box, set by SetInstynkt. Several handlers cast its
        /// DataView to TextExpose and read mText, so it must wrap a TextBox.
        /// </summary>
        public Column            MainColumn;
        /// <summary>
        /// Rows last loaded from Connection, also used as the list's DataSource, so _listindex
        /// indexes into it. Item 0 of each row is read as the long ID, which holds because
        /// SetupConnection adds the ID column first.
        /// </summary>
        public DataView          Data;                  
        /// <summary>
        /// The suggestion list, created hidden and shown only while a search has several candidates
        /// to offer.
        /// </summary>
        public ListBox           InstynktList;

        /// <summary>
        /// Created by SetupConnection and null until then, so the AddColumn, SetInstynkt and
        /// AddRelation overloads all need SetupConnection to run first.
        /// </summary>
        public Source            Connection;            
        public ColumnColection   Columns;               
        /// <summary>
        /// Raised when _index changes through a pick, through SetValue by ID, or when typing clears
        /// an ID that was set.
        /// </summary>
        public EventHandler      ValueChanged;          

        /// <summary>
        /// When true, the search also matches words that start after a space inside the column
        /// value, not only the start of the value.
        /// </summary>
        public bool              IntelligentSearch;
        /// <summary>
        /// When true, the list is placed on the text box's grandparent and offset by the parent's
        /// position instead of going on the parent itself.
        /// </summary>
        public bool              DockParent;
        /// <summary>
        /// Lets GetValue insert the typed text as a new row when no existing row matches it.
        /// </summary>
        public bool              Insertable;            
        /// <summary>
        /// Characters Filtr accepts. When null, Filtr falls back to letters and digits.
        /// </summary>
        public string            AllowedChars;          
        /// <summary>
        /// ID of the selected row, or NullValue when none is chosen.
        /// </summary>
        public long              _index;                
        /// <summary>
        /// Position in Data of the highlighted list item, re-read from SelectedIndex by the key and
        /// click handlers.
        /// </summary>
        private int             _listindex;            
        private bool            _editable;             
        private bool            _visible;              
        /// <summary>
        /// Extra SQL condition ANDed onto both the typing search and FindValueByString.
        /// </summary>
        public string            SoftFiltrString;       
        /// <summary>
        /// Typed text shorter than this runs no query and leaves the list hidden.
        /// </summary>
        public int               MinChars=1;            
        /// <summary>
        /// When the match count is above this, the list stays hidden rather than showing a partial
        /// set.
        /// </summary>
        public int               MaxItems=20;            
        /// <summary>
        /// A SET clause applied to a freshly inserted row, for example "status=1".
        /// </summary>
        public string            AdditionalFields;      
        /// <summary>
        /// List height in items, used by SetInstynkt.
        /// </summary>
        public int               ListLines=8;           
        public long              NullValue=-1;          
        /// <summary>
        /// Set while code writes into the controls, so the resulting TextChanged does not start a
        /// search and clear _index.
        /// </summary>
        private bool            DisableCheckingText;   
        /// <summary>
        /// When true, ControlTextChanged searches even during programmatic writes and while the box
        /// is unfocused.
        /// </summary>
        private bool            ForceCheck;             

        /// <summary>
        /// Last mouse position over a list. It is static, so every instance shares it; InstynktMove
        /// writes it and InstynktHover reads it.
        /// </summary>
        static private int       mx;                    
        static private int       my;                    
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        private bool Filtr(char c) {
            // For example, with AllowedChars "abc" the character 'b' passes and '1' fails; with
            // null, both 'b' and '1' pass.
            if(AllowedChars!=null) {
                for(int i=0;i<AllowedChars.Length;i++) {
                    if(AllowedChars[i]==c) return true;
                }
            }
            else {
                if(Char.IsLetterOrDigit(c)) return true;
            }
            return false;
        } //  Filtr 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        private long InsertValue(object Value) {
            // Each guard returns NullValue and inserts nothing: not insertable, no add privilege,
            // null or empty value, or the user answers anything but Yes in the dialog.
            if(!Insertable) return NullValue;
            if(!Connection.GetPrivilege(Connection.PrivilegeAdd)) return NullValue;
            if(Value==null) return NullValue;
            if(Value.ToString()=="")return NullValue;
            if(MessageBox.Show(
                "Czy chcesz dodać nową pozycje do listy podpowiedzi?","Uwaga",
                MessageBoxButtons.YesNo)!=DialogResult.Yes) return NullValue;
            // Backslashes and single quotes are doubled in the value, so O'Brien is written as
            // 'O''Brien'.
            string Query="INSERT INTO "+Connection.TableName;
            Query+=" ("+MainColumn.Name+") VALUES ('";
            Query=Query+Value.ToString().Replace("\\","\\\\").Replace("'","''")+"')";
            Connection.GetObject("Instynkt:InsertQuery",Query);
            // LAST_INSERT_ID() is MySQL's function that returns the ID generated by the preceding
            // insert on the same connection.
            Query="SELECT LAST_INSERT_ID() FROM "+Connection.TableName;
            long retvalue= Convert.ToInt64(Connection.GetObject("Instynkt:InsertQuery:GetLast",Query));

            // The extra UPDATE runs only when AdditionalFields is non-empty and targets the new
            // row by its ID.
            if((AdditionalFields!=null)&&(AdditionalFields!="")) {
                Query="UPDATE "+Connection.TableName+" SET ";
                Query=Query+AdditionalFields+" WHERE ";
                Query=Query+Connection.IDFieldName+"="+retvalue;
                Connection.GetObject("Instynkt:Update", Query);
            }
            return retvalue;
        } //  InsertValue 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

            public object GetValue(Type ValueType) {
            // When no row is selected, the text in the main box is offered for insertion; _index
            // becomes the new ID, or stays NullValue if the insert is refused.
            if(_index==NullValue) {
                object o=MainColumn.DataView.GetValue(MainColumn.Type);
                _index=InsertValue(o);
            }
            // A String request returns the box text and an Int64 request returns the ID. Any other
            // type shows a message and yields null.
            switch (ValueType.ToString()) {
                case "System.String":
                return MainColumn.DataView.GetValue(ValueType);
                case "System.Int64":
                return _index;
            }                 
            MessageBox.Show("Unknown Instynkt format: "+ValueType.ToString());
            return null;
        } //  GetValue
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public long GetValue() {
            // Requests the Int64 branch and unboxes the result to long.
            return (long)GetValue(Type.GetType("System.Int64"));
        } //  GetValue
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public long FindValueByString(string text) {
            // Looks up a row whose main column equals the text exactly. Only a single match loads
            // that row into Data and the list and returns its ID; zero or several matches return
            // NullValue.
            text=text.Replace("\\","\\\\").Replace("'","''");
            string FS=MainColumn.Name;
            // Drops an alias from the column name, so "c.name as city" becomes "c.name", which is
            // usable in WHERE.
            if(FS.IndexOf(" as ")>0) {
                FS=FS.Substring(0,FS.IndexOf(" as "));
            }
            FS=FS+"='"+text+"'";
            if(SoftFiltrString!=null && SoftFiltrString!="") {
                FS="("+FS+") AND "+SoftFiltrString;
            }
            // Counts over the table together with its relation joins, so the filter can refer to
            // joined columns.
            string Query="SELECT COUNT("+Connection.IDFieldName+") FROM ";
            Query+=Connection.Columns.Relations.GetRelationsString(Connection.TableName);
            Query=Query+" WHERE "+FS;
            object count=Connection.GetObject("instynkt:FindValue",Query);
            if(count!=null && Convert.ToInt32(count)==1) {
                // Leaves Connection.FiltrString set to this exact-match filter for later
                // GetDataView calls.
                Connection.FiltrString=FS;
                Data=Connection.GetDataView();
                InstynktList.DataSource=Data;
                // Column 0 is the ID added first by SetupConnection, stored as Int64.
                return (long)Data.Table.Rows[0][0];
            }
            return NullValue; 
        } //  FindValueByString 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void SetValue(Object data,Type ValueType) {
            // Null or DBNull clears every bound control with an array of nulls and resets the ID
            // without raising ValueChanged.
            if(data==null || data==DBNull.Value) {
                object[] v;
                v=new object[Columns.Count];
                Columns.CopyToControls(v, _editable);
                _index=NullValue;
                return;
            }
                                            
            switch (ValueType.ToString()) {
                case "System.String":
                if(data==null && data==DBNull.Value) {
                    data="";
                }
                // The String branch looks up the ID by exact text and writes the text into the
                // box; it does not fill the other controls.
                _index=FindValueByString(data.ToString());
                MainColumn.DataView.SetValue(data,Type.GetType("System.String"));
                return;

                case "System.Int64":
                if(data==null || data==DBNull.Value) {
                    _index=NullValue;
                    return;
                }
                if(data.GetType().ToString()!="System.Int64" && data.GetType().ToString()!="long" ) {
                    throw new DalrilinException(
                        "Instynkt::SetValue("+data.ToString()+",Int64) - wrong data type = "+
                        data.GetType().ToString() );
                }
                // vchanged is decided before the lookup, so an ID with no matching row still
                // raises ValueChanged even though _index ends as NullValue.
                bool vchanged=false;
                if(_index!=(long)data) vchanged=true;
                _index=(long)data;
                object[] input;
                // A found row fills the controls. A missing row or NullValue gives an all-null
                // array that clears them.
                if(_index!=NullValue) {
                    Connection.FiltrString=Connection.IDFieldName+"="+data.ToString();
                    Data=Connection.GetDataView();
                    InstynktList.DataSource=Data;
                    if(Data.Count>0) {
                        input=Data.Table.Rows[0].ItemArray;
                    }
                    else {
                        input=new object[Columns.Count];  
                        _index=NullValue;
                    }
                }
                else {
                    input=new object[Columns.Count];
                }
                // The flag is raised around the copy so writing into the main box does not trigger
                // a search that would reset _index.
                DisableCheckingText=true;
                Columns.CopyToControls(input, _editable);
                DisableCheckingText=false;
                if(vchanged && ValueChanged!=null) ValueChanged(this,null);
                return;
            }                 
            // Any type other than String or Int64 throws.
            throw new DalrilinException(
                "Instynkt::SetValue("+data.ToString()+","+ValueType.ToString()+") - wrong data type");
        } //  SetValue
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void SetValue(Object data) {
            // A bare value is always treated as a row ID.
            SetValue(data,Type.GetType("System.Int64"));

        } //  SetValue
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public bool Editable {
            get { return _editable; }
            set { _editable=value; }
        }
        public bool Visible {
            get { return _visible; }
            set { _visible=value; }
        }
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public Instynkt() {
            // Connection stays null here; the list is hidden and wired for click, hover and mouse
            // tracking.
            Columns=new ColumnColection();
            Data=new DataView();
            InstynktList=new ListBox();
            InstynktList.BorderStyle=BorderStyle.FixedSingle;
            InstynktList.Visible=false;
            InstynktList.Click+=new EventHandler(InstynktClick);
            InstynktList.MouseHover+=new EventHandler(InstynktHover);
            InstynktList.MouseMove+=new MouseEventHandler(InstynktMove);
        } //  Instynkt
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void SetupConnection(string TableName, string IDFieldName, 
           string DateStampField, string RowStatusName, Source MotherConnection) {
            // The ID column is added first to both collections, so it sits at item 0 of every
            // loaded row, which CopyToControls and the lookups rely on.
            Connection=new Source(MotherConnection);
            Connection.SetTable(TableName, IDFieldName, DateStampField, RowStatusName);
            Connection.Columns.Add(IDFieldName, TableName, Type.GetType("System.Int64"));
            Columns.Add(IDFieldName, TableName, Type.GetType("System.Int64"));
        } //  SetupConnection 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void AddRelation(string mTable, string mField, string sTable, string sField) {
            // Adds the same relation to both collections so the query joins and Columns agree.
            Connection.Columns.Relations.Add(mTable, mField, sTable, sField);
            Columns.Relations.Add(mTable, mField, sTable, sField);
        } //  AddRelation 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void AddRelation(string RelationType, string mTable, string mField, 
           string sTable, string sField) {
            Connection.Columns.Relations.Add(RelationType, mTable, mField, sTable, sField);
            Columns.Relations.Add(RelationType, mTable, mField, sTable, sField);
        } //  AddRelation 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void ChangeInstynkt(string Name, bool Filtrable, TextBox ViewControl) {
            // Rebinds the main column to another box by moving its three handlers and replacing
            // its DataView. The existing column entry is renamed in place, not re-added.
            TextBox oldView=(TextBox)((TextExpose)(MainColumn.DataView)).mText;
            oldView.TextChanged-=new EventHandler(ControlTextChanged);
            oldView.KeyUp-=new KeyEventHandler(ControlKeyUp);
            oldView.Leave-=new EventHandler(ControlLostFocus);

            MainColumn.DataView=new TextExpose(ViewControl);
            MainColumn.Filtrable=Filtrable;
            MainColumn.Name=Name;
            
            ViewControl.AcceptsReturn=false;
            ViewControl.TextChanged+=new EventHandler(ControlTextChanged);
            ViewControl.KeyUp+=new KeyEventHandler(ControlKeyUp);
            ViewControl.Leave+=new EventHandler(ControlLostFocus);

            // The list sits 20 pixels below the box's top. For example, a box at (10,5) inside a
            // panel at (100,50) puts the list at (110,75) on the grandparent.
            if(DockParent==false) {
                ViewControl.Parent.Controls.Add(InstynktList);
                int locx=ViewControl.Location.X;
                int locy=ViewControl.Location.Y;
                InstynktList.Location=
                    new Point(locx,locy+20);
                // The height here is fixed at five item heights rather than ListLines.
                InstynktList.Size=new Size(200,InstynktList.ItemHeight*5);
            }
            else {
                ViewControl.Parent.Parent.Controls.Add(InstynktList);
                int locx=ViewControl.Location.X;
                int locy=ViewControl.Location.Y;
                int locx2=ViewControl.Parent.Location.X;
                int locy2=ViewControl.Parent.Location.Y;
                InstynktList.Location=
                    new Point(locx+locx2,locy+locy2+20);
                InstynktList.Size=new Size(200,InstynktList.ItemHeight*5);
            }
        } //  ChangeInstynkt 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void ChangeInstynkt(string Name, TextBox ViewControl) {
            ChangeInstynkt(Name, true, ViewControl);
        } //  ChangeInstynkt 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void SetInstynkt(string Name, bool Filtrable, TextBox ViewControl) {
            // Creates the searchable String main column and adds it to both collections after the
            // ID. DisplayMember makes the list show this column.
            Column NewCol=new Column();
            NewCol.Name=Name;
            NewCol.DataView=new TextExpose(ViewControl);
            NewCol.Filtrable=Filtrable;
            NewCol.Type=Type.GetType("System.String");
            Connection.Columns.Add(NewCol);
            Columns.Add(NewCol);
            MainColumn=NewCol;
            
            InstynktList.DisplayMember=Name;
            // AcceptsReturn is turned off so Enter reaches ControlKeyUp to pick the highlighted
            // row.
            ViewControl.AcceptsReturn=false;
            ViewControl.TextChanged+=new EventHandler(ControlTextChanged);
            ViewControl.KeyUp+=new KeyEventHandler(ControlKeyUp);
            ViewControl.Leave+=new EventHandler(ControlLostFocus);

            if(DockParent==false) {
                ViewControl.Parent.Controls.Add(InstynktList);
                int locx=ViewControl.Location.X;
                int locy=ViewControl.Location.Y;
                InstynktList.Location=
                    new Point(locx,locy+20);
                // For example, with an ItemHeight of 13 and the default 8 lines, the list is 200
                // by 104 pixels.
                InstynktList.Size=new Size(200,InstynktList.ItemHeight*ListLines);
            }
            else {
                ViewControl.Parent.Parent.Controls.Add(InstynktList);
                int locx=ViewControl.Location.X;
                int locy=ViewControl.Location.Y;
                int locx2=ViewControl.Parent.Location.X;
                int locy2=ViewControl.Parent.Location.Y;
                InstynktList.Location=
                    new Point(locx+locx2,locy+locy2+20);
                InstynktList.Size=new Size(200,InstynktList.ItemHeight*ListLines);
            }
        } //  SetInstynkt 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void SetInstynkt(string Name, TextBox ViewControl) {
            SetInstynkt(Name, true, ViewControl);
        } //  SetInstynkt
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void AddColumn(string Name, bool Filtrable, Label OutputControl) {
            // Extra columns are fetched with each row. String columns marked Filtrable also take
            // part in the typing search. The order of AddColumn calls sets their positions in each
            // row array.
            Column NewCol=new Column();
            NewCol.Name=Name;
            NewCol.Filtrable=Filtrable;
            NewCol.Table=Connection.TableName;
            NewCol.Type=Type.GetType("System.String");
            // With a null control, the value is fetched but not shown anywhere.
            if(OutputControl!=null) {
                NewCol.DataView=new TextExpose(OutputControl);
            }
            Columns.Add(NewCol);            
            Connection.Columns.Add(NewCol);            
        } //  AddColumn  
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void AddColumn(string Name, bool Filtrable, TextBox OutputControl) {
            Column NewCol=new Column();
            NewCol.Name=Name;
            NewCol.Filtrable=Filtrable;
            NewCol.Table=Connection.TableName;
            NewCol.Type=Type.GetType("System.String");
            if(OutputControl!=null) {
                NewCol.DataView=new TextExpose(OutputControl);
            }
            Columns.Add(NewCol);            
            Connection.Columns.Add(NewCol);            
        } //  AddColumn  
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void AddColumn(string Name, Label OutputControl) {
            AddColumn(Name, true, OutputControl);
        } //  AddColumn  
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-
       
        public void AddColumn(string Name, TextBox OutputControl) {
            AddColumn(Name, true, OutputControl);
        } //  AddColumn  
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void AddColumn(string Name, bool Filtrable) {
            // Adds a column with no display control, useful for searching or for SelectedData.
            Column NewCol=new Column();
            NewCol.Name=Name;
            NewCol.Filtrable=Filtrable;
            NewCol.Table=Connection.TableName;
            NewCol.Type=Type.GetType("System.String");
            Columns.Add(NewCol);            
            Connection.Columns.Add(NewCol);            
        } //  AddColumn  
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void AddColumn(string Name) {
            AddColumn(Name,true);
        } //  AddColumn  
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void Create() {
            // Joins column names in Columns order, for example "id, name, city", so the row arrays
            // line up with Columns; all columns must be added before this call.
            string Fields="";
            foreach(Column c in Columns) {
                if(Fields!="") Fields+=", ";
                Fields+=c.Name;
            }
            Connection.Fields=Fields;

            InstynktList.MultiColumn=false;
            InstynktList.BringToFront();

            // Starts with no row chosen.
            _index=NullValue;
        } //  Create 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public void Refresh() {
        } //  Refresh
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        public object[] SelectedData() {
            // When the highlight is past the loaded rows, an array of DBNull sized to Columns is
            // returned instead of row data.
            if(_listindex>=Data.Count) {
                int tc=Columns.Count;
                object[] retvalue=new object[tc];   
                for(int i=0;i<tc;i++) {
                    retvalue[i]=DBNull.Value;
                }       
                return retvalue;
            }
            else {
                return Data[_listindex].Row.ItemArray;
            }
        } //  SelectedData
    //-   //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        private void CopyToControls() {
            // Takes the ID from item 0 of the highlighted row, returns focus to the box, hides the
            // list and writes the row into every control while text checking is off.
            DisableCheckingText=true;
            bool vchanged=false;
            if(_index!=(long)Data[_listindex].Row.ItemArray[0]) vchanged=true;
            _index=(long)Data[_listindex].Row.ItemArray[0];
            ((TextExpose)(MainColumn.DataView)).mText.Focus();
            InstynktList.Visible=false;
            Columns.CopyToControls(Data[_listindex].Row.ItemArray, _editable);
            DisableCheckingText=false;
            if(vchanged && ValueChanged!=null) ValueChanged(this,null);
        } //  CopyToControls
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        private string CleanString(string txt) {
            // Removes quotes, underscore, percent, backslash and line breaks, so "50%_off" becomes
            // "50off" and the typed text cannot act as a LIKE wildcard or close the quoted
            // literal.
            string retvalue="";
            for(int i=0;i<txt.Length;i++) {
                if(txt[i]!='\'' && txt[i]!='\"' && txt[i]!='_' && txt[i]!='%' && txt[i]!='\\' && txt[i]!='\n' && txt[i]!='\r') {
                    retvalue+=txt[i];
                }
            }
            return retvalue;
        } //  CleanString
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-
    
        private void ControlTextChanged(object sender, EventArgs arg) {
            // Without ForceCheck, changes made by code or while the box is unfocused are ignored.
            if(!ForceCheck) {
                if(DisableCheckingText==true) return; 
                TextBox tb=(TextBox)sender;
                if(tb.Focused==false) return;
            }
            // Any real edit drops a chosen ID, and ValueChanged is raised at the end.
            bool vchanged=false;
            if(_index!=NullValue) {
                vchanged=true;
                _index=NullValue;
            }
            bool itscontrol=false;
            string FindBy=((Control)sender).Text;
            if(FindBy.Length>=MinChars) {
                FindBy=CleanString(FindBy);
                string FiltrString="";
                // For the column name and input "ko" this adds "name LIKE 'ko%'", and with
                // IntelligentSearch also "OR name LIKE '% ko%'". All such clauses are ORed
                // together.
                foreach(Column c in Columns) {
                    if((c.Type==Type.GetType("System.String")) && (c.Filtrable)) {
                        if(FiltrString!="") FiltrString+=" OR ";
                        FiltrString+=c.Name+" LIKE '"+FindBy+"%' ";
                        if(IntelligentSearch==true) {
                            FiltrString+=" OR ";
                            FiltrString+=c.Name+" LIKE '% "+FindBy+"%'";
                        }
                    }
                }
                if(SoftFiltrString!=null && SoftFiltrString!="") {
                    FiltrString="("+FiltrString+") AND "+SoftFiltrString;
                }
                // Counts first so a large result set is never loaded; the filter is appended
                // through Connection.FiltrBlocked.
                string Query="SELECT COUNT(*) FROM ";
                Query+=Connection.Columns.Relations.GetRelationsString(Connection.TableName);
                Query+=Connection.FiltrBlocked(FiltrString);
                int count=Convert.ToInt32(Connection.GetObject("count instynkt",Query));
                // With zero matches or more than MaxItems, Data stays as it was and the list is
                // hidden.
                if(count>=1 && count<=MaxItems) {                                
                    Connection.FiltrString=FiltrString;
                    Data=Connection.GetDataView();
                    InstynktList.DataSource=Data;
                    // A single match whose main column equals the typed text, ignoring case, is
                    // selected directly without showing the list. Setting _index here does not by
                    // itself raise ValueChanged.
                    if(Data.Table.Rows.Count==1) {
                        Object tval=Data.Table.Rows[0][MainColumn.Number];
                        if(tval.ToString().ToLower()==FindBy.ToLower()) {
                            _index=(long)Data.Table.Rows[0][0];
                        }
                        else {
                            InstynktList.BringToFront();
                            itscontrol=true;
                        }
                    }
                    else {
                        InstynktList.BringToFront();
                        itscontrol=true;
                    }
                }
            }
            // Focus returns to the box whenever the list is not shown.
            if(itscontrol==false) {
                ((TextExpose)(MainColumn.DataView)).mText.Focus();
            }
            InstynktList.Visible=itscontrol;
            if(vchanged && ValueChanged!=null) ValueChanged(this,null);
        } //  ControlTextChanged 
    //-   //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-
    
        private void ControlLostFocus(object sender, EventArgs arg) {
            // The list is kept when focus moved into it, so a click on an item still reaches
            // InstynktClick.
            if(InstynktList.Focused==false) {
                InstynktList.Visible=false;
            }
        } //  ControlLostFocus 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-
    
        private void ControlKeyUp(object sender, KeyEventArgs arg) {
            // Keys act only while the list is visible. Up and Down wrap, so Up from item 0 jumps
            // to the last item; Enter picks the row and Escape hides the list.
            if(InstynktList.Visible==false) return;
            arg.Handled=true;
            int sl=InstynktList.SelectedIndex;
            int maxidx=InstynktList.Items.Count-1;
            switch(arg.KeyData) {
            case Keys.Up:
                if(sl>0) InstynktList.SelectedIndex=sl-1;
                else InstynktList.SelectedIndex=maxidx;
                 _listindex=InstynktList.SelectedIndex;
                break;
            case Keys.Down:
                if(sl<maxidx) InstynktList.SelectedIndex=sl+1;
                else InstynktList.SelectedIndex=0;
                 _listindex=InstynktList.SelectedIndex;
                break;
            case Keys.Enter:
                CopyToControls();
                break;
            case Keys.Escape:
                ((TextExpose)(MainColumn.DataView)).mText.Focus();
                 InstynktList.Visible=false;
                 break;
            case Keys.Right:
                 break;
                }
            // After any key, _listindex is re-synced to the list's current selection.
            InstynktList.BringToFront();
             _listindex=InstynktList.SelectedIndex;
        } //  ControlKeyUp 
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-
    
        private void InstynktClick(object sender, EventArgs arg) {
            // A click picks the item under the pointer.
            _listindex=InstynktList.SelectedIndex;
            CopyToControls();
        } //  InstynktClick
    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-

        private void InstynktMove(object sender, MouseEventArgs arg) {
            // Saved for InstynktHover, since the hover event carries no coordinates.
            mx=arg.X;
            my=arg.Y;            
        } //  InstynktMove 
        
        //    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-    //-
    
        private void InstynktHover(object sender, EventArgs arg) {
            // Highlights the item under the last recorded point. IndexFromPoint gives -1 outside
            // the items, which the range check filters out.
            ListBox lb=(ListBox)sender;
            int idx=lb.IndexFromPoint(mx,my);
            if((idx>=0)&&(idx<InstynktList.Items.Count)) {
                InstynktList.SelectedIndex=idx;
            }
        } //  InstynktHover 
    } //  class Instynkt
}

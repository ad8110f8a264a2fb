/*
 * Wraps one MySQL table for list controls. It builds SQL text to read filtered rows into
 * DataViews, and to insert, update and mark rows deleted. A status column records free, allocated,
 * deleted, edited and viewing rows, and these act as row locks. Each Source opens its own
 * connection and can hold a transaction that every command joins. Child sources register in their
 * parent and copy its connection and privilege settings. SetTable must be called before the query
 * methods, which all use its names. A Windows Forms timer polls a changedate table and raises
 * SourceChange and UpdateBase.
 */
using System;
using System.Windows.Forms;
using System.Data;
using MySqlConnector;

namespace Dalrilin
{
	public interface DataExpose {
		void SetValue(object data, Type ValueType);
		object GetValue(Type ValueType);
		bool Editable {set;get;}
		bool Visible {set;get;}
	}

	public enum RowState { Unchanged, Added , Modified, Blocked, Updated }

	public class UserDescription
	{
		public string Name="";
		public string GroupName="";
		public string ZakladKod="";
		public string ZakladName = "";
		public long Id;
		public long GroupId;
	}


	public class Source
	{

		/// <summary>
		/// These values are stored in the RowStatusName column. The value 4 is the base of a viewer
		/// count: AllocateView adds 1 for each extra viewer, and FreeView removes 1 again.
		/// </summary>
		public enum SQLRowStatus {history=-1, 
								  free=0,
								  allocated=1,
								  deleted=2,
								  edited=3,
								  viewed=4
								  }


		//	Jakiego typu sa pola w bazie danych, ktore niezbedne sa do dzialania kontrolek
		// 	Nie wszystkie sa wykorzystywane przez baze danych
		public string			TableName;
		public string			IDFieldName;
		public string			DateStampField;
		public string			RowStatusName; // status rekordu 0-wolny, 1 - zablokowany, 2 - usuniety

		public string			Fields;
		public string			FiltrString;
		public string			GroupString;
		public string			SortString;

		

	
	// sql Connection Properties
		public string				ConnectionString;

		public UserDescription CurrentUser;

	// table with access rights
		public string PrivilegeTableName; // nazwa tablicy z uprawnieniami
		public string PrivilegeTable_Code;   // nazwa kolumny z kodami uprawnien
		public string PrivilegeTable_Access; // nazwa kolumny z wartosciami
		public string PrivilegeTable_Id; // nazwa kolumny z id osoby
		public string PrivilegeTable_Type; // nazwa kolumny z typem (user/grupa)

	// Privilege Names
		public string PrivilegeAdd;
		public string PrivilegeModify;
		public string PrivilegeDelete;
		public string PrivilegePrint;


		public bool Initialized;

		public ColumnColection	Columns;

		/// <summary>
		/// Synchronize raises SourceChange only when the table's stamp has moved. It raises
		/// UpdateBase on every poll that reads a valid stamp.
		/// </summary>
		public EventHandler SourceChange;
		public EventHandler UpdateBase;

		Timer SyncBase; 
		/// <summary>
		/// Starts at DateTime.MinValue, so the first successful poll always raises SourceChange.
		/// After that it holds the server time taken when the last change was seen.
		/// </summary>
		DateTime UpdateTime;

		string UpdateString;

		/// <summary>
		/// Filled by the child constructor and grown 4 slots at a time. Nothing shown here clears
		/// an entry.
		/// </summary>
		Source[] Childs;

		MySqlConnection Connection;
		/// <summary>
		/// Null outside BeginTransaction and Commit or Rollback. Every command passes it, so all
		/// statements from this Source join the open transaction.
		/// </summary>
		MySqlTransaction Transaction;


		/// <summary>
		/// RowStatusName, DateStampField and privilege names stay null until the Set methods are
		/// called.
		/// </summary>
		private void Init()		{
			Initialized=true;
			TableName="";
			IDFieldName="id";
			Fields="*";
			FiltrString=null;
			Columns=new ColumnColection();
		}


		/// <summary>
		/// The timer is stopped first, so a pending Synchronize tick cannot run against the
		/// disposed connection.
		/// </summary>
		public void DisposeAll()
		{
			if(SyncBase!=null) {
				SyncBase.Stop();
				SyncBase.Dispose();
			}
			Connection.Dispose();
		}

		/// <summary>
		/// A broken connection ends the whole program through the exiting exception constructor.
		/// </summary>
		private void ConnectionBroken(object sender, StateChangeEventArgs e)
		{
			if(e.CurrentState==ConnectionState.Broken) 
				throw new DalrilinException(true, "Polączenie z serwerem bazy danych zostało utracone");
		}

		public Source(string ConnectionString)
		{
			Init();
			Childs=new Source[4];
			this.ConnectionString=ConnectionString;
			Open();
		}

		private void Open()
		{
			Connection=new MySqlConnection(ConnectionString);
			Connection.StateChange+=new StateChangeEventHandler(ConnectionBroken);
			Connection.Open();
		}

		/// <summary>
		/// Slots are reused from the first null entry. For example, a mother with 4 children gets
		/// i=4, its array grows to 8, and the child goes in slot 4. The child opens its own
		/// connection. It does not copy the table settings, the privilege names or the Columns.
		/// </summary>
		public Source(Source mother) 
		{
			Init();
			// find place
			int i;
			int size=mother.Childs.Length;
			for(i=0;i<size;i++) 
				if(mother.Childs[i]==null)
					break;
			// create space if do not left one
			if(i>=size) {
				Source[] tmp=new Source[mother.Childs.Length+4];
				for(int j=0;j<size;j++)
					tmp[j]=mother.Childs[j];
				mother.Childs=tmp;
			}
			mother.Childs[i]=this;
			Childs=new Source[4];


			ConnectionString=mother.ConnectionString;
			CurrentUser=mother.CurrentUser;
			PrivilegeTableName=mother.PrivilegeTableName;
			PrivilegeTable_Code=mother.PrivilegeTable_Code;
			PrivilegeTable_Access=mother.PrivilegeTable_Access;
			PrivilegeTable_Id=mother.PrivilegeTable_Id;
			PrivilegeTable_Type=mother.PrivilegeTable_Type;
			Open();
		}

		/// <summary>
		/// Columns.MainTableName is kept equal to TableName so that the relation string and the
		/// column filters in InsertRow and UpdateRow agree.
		/// </summary>
		public void SetTable(string TableName, string IDFieldName, string DateStampField, string RowStatusName) 
		{
			this.TableName=TableName;
			Columns.MainTableName=TableName;
			this.IDFieldName=IDFieldName;
			this.DateStampField=DateStampField;
			this.RowStatusName=RowStatusName;
		}

		public void SetPrivileges(string PrivilegeAdd, string PrivilegeModify, string PrivilegeDelete) 
		{
			this.PrivilegeAdd=PrivilegeAdd;
			this.PrivilegeModify=PrivilegeModify;
			this.PrivilegeDelete=PrivilegeDelete;
		}
		public void SetPrivileges(string PrivilegeAdd, string PrivilegeModify, string PrivilegeDelete, string  PrivilegePrint) 
		{
			this.PrivilegeAdd=PrivilegeAdd;
			this.PrivilegeModify=PrivilegeModify;
			this.PrivilegeDelete=PrivilegeDelete;
			this.PrivilegePrint=PrivilegePrint;
		}

		/// <summary>
		/// Switched to false only inside GetDeleted, for one query.
		/// </summary>
		private bool WithoutDeleted=true;
		
		/// <summary>
		/// Always returns text starting with " WHERE". Normal mode keeps rows whose status is NULL,
		/// 0 or at least 3, so allocated (1) and deleted (2) rows are hidden. Deleted mode keeps
		/// only status 2. Any extra filter is appended after AND without parentheses.
		/// </summary>
		public string FiltrBlocked(string filtr)
		{
			string ret;

			if(WithoutDeleted)
				ret=" WHERE (("+RowStatusName+" IS NULL) OR ("+RowStatusName+"="+((int)(SQLRowStatus.free)).ToString()+") OR ("
					+RowStatusName+">="+((int)(SQLRowStatus.edited)).ToString()+"))";
			else 
				ret=" WHERE ("+RowStatusName+"="+((int)(SQLRowStatus.deleted)).ToString()+")";

			if(filtr!=null && filtr!="")
				ret+=" AND "+filtr;

			return ret;
		}

		

		/// <summary>
		/// Clauses go in this order: status filter, FiltrString, GROUP BY, ORDER BY, and then the
		/// SELECT prefix. For example, with FiltrString "a=1" and SortString "b" the query is
		/// "SELECT * FROM &lt;relations&gt; WHERE ((...)) AND (a=1) ORDER BY b". Any failure
		/// becomes a logged and displayed DalrilinException.
		/// </summary>
		public DataView GetDataView()
		{
			DataSet DS=null;
			try {
				string ResString;
				ResString=FiltrBlocked("");
				if(FiltrString != null && FiltrString != "")
					ResString += " AND (" + FiltrString + ")";
				if(GroupString!=null && GroupString!="")
					ResString += " GROUP BY "+GroupString;
				if(SortString!=null && SortString != "")
					ResString +=" ORDER BY "+SortString;

				// budujemy z daty do prezentacji

				ResString="SELECT "+Fields+" FROM "+Columns.Relations.GetRelationsString(TableName)+ResString;
			
				DS=new DataSet();
				MySqlDataAdapter adapter=new MySqlDataAdapter(new MySqlCommand(ResString, Connection, Transaction));
				adapter.Fill(DS, TableName);
			} 
			catch(Exception exc) 
			{
				throw new DalrilinException("Source:GetDAtaVew:\n\r"+exc.Message+"\n\t"+exc.StackTrace);
			}


			return new DataView(DS.Tables[TableName]);
		}

		/// <summary>
		/// Builds the same query as GetDataView, but fills a new DataTable straight into the grid,
		/// setting both its dataView and its DataSource.
		/// </summary>
		public void RefreshData(Grid grid)
		{
			try {
				string ResString;
				ResString=FiltrBlocked("");
				if(FiltrString != null && FiltrString != "")
					ResString += " AND (" + FiltrString + ")";
				if(GroupString!=null && GroupString!="")
					ResString += " GROUP BY "+GroupString;
				if(SortString!=null && SortString != "")
					ResString +=" ORDER BY "+SortString;

				// budujemy z daty do prezentacji

				ResString="SELECT "+Fields+" FROM "+Columns.Relations.GetRelationsString(TableName)+ResString;

				DataTable table=new DataTable(TableName);
				new MySqlDataAdapter(new MySqlCommand(ResString, Connection, Transaction)).Fill(table);
				grid.dataView=new DataView(table);
				grid.DataSource=grid.dataView;
			} 
			
			catch(Exception exc) 
			{
				throw new DalrilinException("Source:GetDataVew:\n\r"+exc.Message+"\n\t"+exc.StackTrace);
			}


			return;
		}



		public DataView GetChanges()
		{
			string FiltrCopy=FiltrString;
			if(FiltrString!=null && FiltrString!="")
				FiltrString+=" AND ";
			// The date format matches MySQL datetime text. FiltrString is restored after the
			// query.
			FiltrString+=DateStampField+">='"+UpdateTime.ToString("yyyy-MM-dd HH:mm:ss")+"'";
			DataView DV=GetDataView();
			FiltrString=FiltrCopy;
			return DV;
		}

		/// <summary>
		/// The finally block restores the filter and the normal status mode even when the query
		/// throws.
		/// </summary>
		public DataView GetDeleted()
		{
			string FiltrCopy=FiltrString;
			if(FiltrString!=null && FiltrString!="")
				FiltrString+=" AND ";
			FiltrString+=DateStampField+">='"+UpdateTime.ToString("yyyy-MM-dd HH:mm:ss")+"'";
			WithoutDeleted=false;
			try {
				return GetDataView();
			} finally {
				FiltrString=FiltrCopy;
				WithoutDeleted=true;
			}

		}
		
		public void BeginTransaction() 
		{
			Transaction=Connection.BeginTransaction();
		}
		public void CommitTransaction() 
		{
			// Setting the field to null afterwards means a call with no open transaction does
			// nothing.
			if(Transaction!=null) Transaction.Commit();
			Transaction=null;
		}
		public void RollbackTransaction()
		{
			if(Transaction!=null) Transaction.Rollback();
			Transaction=null;
		}
		/// <summary>
		/// Runs any statement through ExecuteScalar and returns the first column of the first row.
		/// DBNull becomes null. Only MySqlException is wrapped, with name and the query text added
		/// to the report.
		/// </summary>
		public object GetObject(string name, string query) 
		{
			object o;
			try {
				o=new MySqlCommand(query, Connection, Transaction).ExecuteScalar();
			}
			catch(MySqlException exc) {
				throw new DalrilinException(name+":\n\r"+exc.Message+"\n\r"+query);
			}
			return o==DBNull.Value ? null : o;
		}


		/// <summary>
		/// Moves this table's changedate stamp to the server's current time, which other Sources
		/// polling the table then notice. No stamp row is created here; SetSyncTimer creates it.
		/// </summary>
		public void TouchBase() 
		{
			string whereClause="UPDATE changedate SET ChangeDate=NOW() ";
			
				whereClause+="WHERE TableName='"+TableName+"'";
			GetObject("touch", whereClause);
		}

		/// <summary>
		/// Looks first for a user entry (type 0, id = user id). If none exists, it looks for a
		/// group entry (type not 0, id = group id). A nonzero access value grants the privilege. A
		/// zero or missing value grants it only when GroupId is 1. A user entry of 0 therefore
		/// overrides a granting group entry. The value is cast to short, so the column must come
		/// back as Int16.
		/// </summary>
		public bool GetPrivilege(string PrivilegeName)
		{
			if(PrivilegeTableName==null) {
				MessageBox.Show("Niezdefiniowana tablica z uprawnieniami");
				return false;
			}
			if(PrivilegeName==null || PrivilegeName=="") {
				MessageBox.Show("Niezdefiniowana nazwa uprawnienia");
				return false;
			}
			string query="SELECT "+PrivilegeTable_Access; 
			query+=" FROM "+PrivilegeTableName;
			query+=" WHERE "+PrivilegeTable_Code;
			query+="='"+PrivilegeName+"' AND ";
			query+=PrivilegeTable_Id+"=";
			string subquery;
			subquery=query+CurrentUser.Id +" AND ";
			subquery+=PrivilegeTable_Type+"=0";


			Object o=GetObject("GetPrivilege",subquery);
			if(o==null) {
				subquery=query+CurrentUser.GroupId+" AND ";
				subquery+=PrivilegeTable_Type+"<>0";
				o=GetObject("GetPrivilege",subquery);
				if(o==null || (short)o==0) {
					if(CurrentUser.GroupId==1)
						return true;
					else
						return false;
				}
			}
			if((short)o==0) {
				if(CurrentUser.GroupId==1)
					return true;
				else
					return false;
			}


			return true;

		}
		/// <summary>
		/// The row is created with status allocated, so FiltrBlocked hides it until UpdateRow sets
		/// it free. LAST_INSERT_ID works on the same connection. Returns -1, without any report,
		/// when the insert fails.
		/// </summary>
		public long AllocateNewRow() 
		{
			string query="INSERT INTO "+TableName+" ("+RowStatusName+") VALUES ("+((short)SQLRowStatus.allocated)+"); SELECT LAST_INSERT_ID()";
			try {
				return Convert.ToInt64(new MySqlCommand(query, Connection, Transaction).ExecuteScalar());
			}
			catch(MySqlException) {
				return -1;
			}

		}

		/// <summary>
		/// Removes the row from the table, unlike DeleteRow, which only marks it.
		/// </summary>
		public void CancelAllocateRow(long id) 
		{
			string query="DELETE FROM "+TableName+" WHERE ";
			query+=IDFieldName+"="+id.ToString();
			GetObject("CancelAllocateRow",query);
		}
		
		/// <summary>
		/// Status 0 becomes 4, and any status of 4 or more goes up by 1; for example, 5 becomes 6.
		/// Statuses 1, 2 and 3 refuse the view and return false.
		/// </summary>
		public bool AllocateView(long id)
		{
			string query;
			string assignstring;
			int currentstatus;

			query="SELECT "+RowStatusName+" FROM "+TableName+" WHERE "+IDFieldName+"="+id;
			assignstring="UPDATE "+TableName+" SET "+RowStatusName+"=";


			currentstatus=(short)GetObject("Get status for alloc",query);

			if(currentstatus==0 || currentstatus>=4) {
				if(currentstatus==0)
					currentstatus=4;
				else
					currentstatus++;
				assignstring+=(currentstatus.ToString())+" WHERE "+IDFieldName+"="+id;
				GetObject("Set status for alloc",assignstring);
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Reverses AllocateView: 4 returns to 0, and higher values go down by 1. A status below 4
		/// only shows a message and changes nothing.
		/// </summary>
		public void FreeView(long id)
		{
			string query;
			string assignstring;
			int currentstatus;

			query="SELECT "+RowStatusName+" FROM "+TableName+" WHERE "+IDFieldName+"="+id;
			assignstring="UPDATE "+TableName+" SET "+RowStatusName+"=";

			currentstatus=(short)GetObject("Get status for free",query);
			if(currentstatus>=4) {
				if(currentstatus==4)
					currentstatus=0;
				else
					currentstatus--;
				assignstring+=(currentstatus.ToString())+" WHERE "+IDFieldName+"="+id;
				GetObject("Set status for free",assignstring);
			}
			else
				MessageBox.Show("Connection:FreeView:error - row already fried");
			
		}
		
		/// <summary>
		/// Sets status 0 unconditionally, clearing any viewer count or edit lock.
		/// </summary>
		public void FreeRow(long id)
		{
			string query;

			query="UPDATE "+TableName+" SET "+RowStatusName+"=";
			query+=(short)SQLRowStatus.free+" WHERE "+IDFieldName+"="+id;
			GetObject("Set free status",query);
		}

		/// <summary>
		/// Only a free row (0) can be locked for editing (3). A row being viewed (4 or more) is
		/// refused as well.
		/// </summary>
		public bool AllocModify(long id)
		{
			string query;
			string assignstring;
			object o;
			short currentstatus;

			query="SELECT "+RowStatusName+" FROM "+TableName+" WHERE "+IDFieldName+"="+id;
			assignstring="UPDATE "+TableName+" SET "+RowStatusName+"=";

			o=GetObject("Get status for modify",query);
			currentstatus=(short)o;

			if(currentstatus==(short)(SQLRowStatus.free)) {
				assignstring+=(int)(SQLRowStatus.edited)+" WHERE "+IDFieldName+"="+id;
				GetObject("Set status for modify",assignstring);
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Numbers are formatted with en-US so the decimal separator is a point, and dates as MySQL
		/// datetime text. Backslashes and both kinds of quote are then escaped, and the result is
		/// wrapped in single quotes. For example, O'Brien becomes 'O\'Brien'. Callers filter out
		/// null before calling.
		/// </summary>
		private string QuotedValue(object ob)
		{

			string res;

			switch(ob.GetType().ToString()) {
				case "System.Decimal":
					res=((decimal)ob).ToString(new System.Globalization.CultureInfo("en-US"));
					break;
				case "System.Double":
					res=((double)ob).ToString(new System.Globalization.CultureInfo("en-US"));
					break;
				case "System.Single":
					res=((float)ob).ToString(new System.Globalization.CultureInfo("en-US"));
					break;
				case "System.DateTime":
					res=((DateTime)ob).ToString("yyyy-MM-dd HH:mm:ss");
					break;
				case "float":
					res=((float)ob).ToString(new System.Globalization.CultureInfo("en-US"));
					break;
				default:
					res=ob.ToString();
					break;
			}
			string result="'";

			for(int i=0;i<res.Length;i++) {
				if(res[i] == '\\' || res[i] == '\'' || res[i] == '"')
					result += '\\';
				result += res[i];
			}
			return result+"'";
		}
		
		//wstawia wiersz o danych podanych w argumencie
		
		public void InsertRow(object[] data)
		{
			// The data array is indexed in parallel with Columns. Null values, columns of other
			// tables, and the id, stamp and status columns are skipped. For example, columns [id,
			// name, note] of table t with data [null, "A", null] give "INSERT INTO t (status,
			// name) VALUES (0, 'A')". The row is written free, so it is visible at once.
			string query="INSERT INTO "+TableName;
			query+=" ("+RowStatusName;
			string data_str="";
			int i;
			string ColumnName;

			for(i=0;i<Columns.Count;i++)
			{
				if(data[i] == null || data[i] == DBNull.Value || Columns[i].Table != TableName )
					continue;
				ColumnName=Columns[i].Name;
				if(ColumnName==IDFieldName || 
					ColumnName==TableName+"."+IDFieldName ||
					ColumnName==DateStampField ||  
					ColumnName==RowStatusName) 
					continue;
				query+=", "+ColumnName;
				data_str+=", "+QuotedValue(data[i]);
			}

			query+=") VALUES ("+((short)SQLRowStatus.free)+data_str+")";

			GetObject("insert",query);


		}

		/// <summary>
		/// Resets status to free, releasing an AllocModify lock. Every column of this table is
		/// written, and nulls become SQL null. The key is taken from data[0] unquoted, so the id
		/// must be at index 0.
		/// </summary>
		public void UpdateRow(object[] data)
		{
			string query="UPDATE "+TableName;
			int i;
			string ColumnName;

			query+=" SET "+RowStatusName+"="+((short)SQLRowStatus.free);

			for(i=0;i<Columns.Count;i++)
			{
				if(Columns[i].Table != TableName ) 
					continue;
				ColumnName=Columns[i].Name;

					if(ColumnName==IDFieldName || 
						ColumnName==TableName+"."+IDFieldName ||
						ColumnName==DateStampField ||  
						ColumnName==RowStatusName) 
						continue;
				
				query+=", "+ColumnName +"=";
				if(data[i]!=null && data[i]!=DBNull.Value)
					query+=QuotedValue(data[i]);
				else
					query+="null";
			}
			query+=" WHERE "+IDFieldName+"="+data[0];
			GetObject("update",query);
			
		}

		public bool CanDelete()
		{
			return GetPrivilege(PrivilegeDelete);
		}

		/// <summary>
		/// A soft delete: the row leaves normal views and is then returned only by GetDeleted.
		/// </summary>
		public void DeleteRow(long id)
		{
			string query;
			query="UPDATE "+TableName+" SET "+RowStatusName+"=";
			query+=(short)SQLRowStatus.deleted+" WHERE "+IDFieldName+"="+id;
			GetObject("Set status to deleted",query);

		}




		// synchronizacja wyswietlanych i 
		// zmieniajacych sie danych w bd

		public void Synchronize ( object sender, EventArgs arg)  
		{
			// The timer is paused while polling, so ticks cannot overlap on the connection. It is
			// restarted before each normal return.
			if(SyncBase!=null) SyncBase.Stop();


			if(UpdateString==null)
				UpdateString="SELECT ChangeDate FROM changedate WHERE TableName='"+TableName+"'";

			DateTime Last;

			Object o=GetObject("CheckForUpdate",UpdateString);
			
			if(o!=null && o.GetType().ToString() == "System.DateTime")
				Last=(DateTime)o;
			else {
				if(SyncBase!=null) SyncBase.Start();
				return;
			}
			// For example, if UpdateTime is 10:00:00 and the stamp is 10:00:05, SourceChange fires
			// and UpdateTime becomes the server's current time. Later polls then fire only after
			// another touch at or after that time.
			if(UpdateTime <= Last) {
				if(SourceChange!=null) SourceChange(this, new EventArgs());
				UpdateTime=(DateTime)GetObject("GetNow","SELECT NOW()"); 
			}

			if(UpdateBase!=null) 
				UpdateBase(this, new EventArgs());



			if(SyncBase!=null) SyncBase.Start();

		}

		/// <summary>
		/// Makes sure the table has a changedate row and caches the poll query. It then replaces
		/// any previous timer. Interval is in milliseconds, and the Windows Forms timer raises Tick
		/// on the UI thread.
		/// </summary>
		public void SetSyncTimer(int Interval) 
		{
			if( Convert.ToInt32(GetObject("Look for TableStamp","SELECT COUNT(*) FROM changedate WHERE TableName='"+TableName+"'")) == 0 ) {
		
				GetObject("Create ChangeDate","INSERT INTO changedate (TableName, ChangeDate) VALUES ('"+TableName+"', NOW())");
			}
			UpdateString="SELECT ChangeDate FROM changedate WHERE TableName='"+TableName+"'";
			
			if(SyncBase!=null) SyncBase.Dispose(); // a new interval: the old timer ends
			SyncBase=new Timer();

		
			SyncBase.Interval=Interval; 
			SyncBase.Tick+=new EventHandler(Synchronize);
			SyncBase.Enabled=true;
			SyncBase.Start();
		}

		/// <summary>
		/// Write-only property, with no effect before SetSyncTimer has created the timer.
		/// </summary>
		public bool DisableAutoSynchronization { set {
			if(SyncBase == null) 
				return;
			if(value)
				SyncBase.Stop();
			else 
				SyncBase.Start();
		} }

	}
}

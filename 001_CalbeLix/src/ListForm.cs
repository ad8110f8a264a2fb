/*
 * A form that lists a table's rows in a Grid, with a menu and toolbar for choosing, adding,
 * editing, deleting, viewing, filtering, sorting and printing. Most configuration methods only
 * forward to Grid. Create then builds the grid and switches the form between Choose and View
 * modes. It also adds one sort menu item per visible column, hooks grid events and creates
 * FilterForm. Toolbar buttons are dispatched by their Tag to the same handlers as the menu items.
 * On Load a timer refreshes the date and time labels, and Resize lays out the status labels from
 * the right edge.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Printing;

namespace Dalrilin
{
    public class ListForm : System.Windows.Forms.Form
    {
		private System.Windows.Forms.MainMenu mainMenu1;
		public System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.MenuItem mModul;
		private System.Windows.Forms.MenuItem mOk;
		private System.Windows.Forms.MenuItem mCancel;
		private System.Windows.Forms.MenuItem mWidok;
		private System.Windows.Forms.MenuItem mDokument;
		private System.Windows.Forms.MenuItem mUporzadkuj;
		private System.Windows.Forms.MenuItem menuItem23;
		private System.Windows.Forms.MenuItem mRosnaca;
		private System.Windows.Forms.MenuItem mMalejaco;
		private System.Windows.Forms.MenuItem mInfo;
		private System.Windows.Forms.MenuItem mStan;
		private System.Windows.Forms.MenuItem mOdswiez;
		private System.Windows.Forms.MenuItem mDodaj;
		private System.Windows.Forms.MenuItem mPopraw;
		private System.Windows.Forms.MenuItem mPokaz;
		private System.Windows.Forms.MenuItem mDrukuj;
		private System.Windows.Forms.ToolBarButton tOk;
		private System.Windows.Forms.ToolBarButton tCancel;
		private System.Windows.Forms.ToolBarButton sep1;
		private System.Windows.Forms.ToolBarButton tNew;
		private System.Windows.Forms.ToolBarButton tUpdate;
		private System.Windows.Forms.ToolBarButton sep2;
		private System.Windows.Forms.ToolBarButton tShow;
		private System.Windows.Forms.ToolBarButton tPrint;
		private System.Windows.Forms.ToolBarButton sep4;
		private System.Windows.Forms.ToolBarButton tFiltr;
		private System.Windows.Forms.ToolBarButton tAll;
		private System.Windows.Forms.MenuItem sep31;
		private System.Windows.Forms.MenuItem sep41;
		private System.Windows.Forms.MenuItem mNarzedziaPas;
		private System.Windows.Forms.MenuItem sep42;
		private System.Windows.Forms.MenuItem sep32;
		private System.Windows.Forms.MenuItem mFiltruj;
		private System.Windows.Forms.MenuItem mWszystko;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBarButton tDel;
		private System.Windows.Forms.MenuItem mUsun;
		public System.Windows.Forms.ImageList ToolBarImages;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// Created in Create; it stays null until then, so the filter menu and toolbar button need
		/// Create to have succeeded.
		/// </summary>
		public FilterForm FilterForm;
		/// <summary>
		/// Set by Create and read by the mouse and key handlers to decide between accepting a row
		/// and editing it.
		/// </summary>
		public ListStateEnum ListState;
		private System.Windows.Forms.Label lCurCzas;
		private System.Windows.Forms.Label lCzas;
		private System.Windows.Forms.Label lCurData;
		private System.Windows.Forms.Label lData;
		private System.Windows.Forms.Label lCurUser;
		private System.Windows.Forms.Label lUser;
        public EventHandler PreviewPrintEvent;
        public EventHandler PrintEvent;
		private System.Windows.Forms.MenuItem mnSep2;
		private System.Windows.Forms.MenuItem mnPodglad;
		private System.Windows.Forms.MenuItem mnDrukuj;
		private System.Windows.Forms.MenuItem mnSep1;
        public Grid Grid;
        public string StatusFieldName;

        /// <summary>
        /// Insertion index in the Widok menu for the next enum filter submenu. It starts at 0 and
        /// rises by one per SetEnumColumn call, so these submenus sit ahead of Filtruj in call
        /// order.
        /// </summary>
        int FilterSetNr;

		/// <summary>
		/// Created in StatusInit during Load; it is not in the components container, so Dispose
		/// releases it separately.
		/// </summary>
		System.Windows.Forms.Timer TimeRefresh;
		/// <summary>
		/// Offset added to the local clock for the status labels; StatusInit sets it to zero.
		/// </summary>
		TimeSpan TimeDiff;

        /// <summary>
        /// Konstrukcja uzaleznia sie od potrzeb -
        /// np set Filtr, set Sort, ...
        /// </summary>
        public void SetOwnFilter()
        {
            mFiltruj.Visible = false;
            mWszystko.Visible = false;
            tFiltr.Visible = false;
            tAll.Visible = false;
        }

        public object[] SelectedData
        {
            // The Usun handler unboxes the first element of this array as the row identifier.
            get { return Grid.SelectedData(); }
        }

        /// <summary>
        /// Width kept for the toolbar buttons; ListForm_Resize subtracts it before deciding which
        /// status labels still fit.
        /// </summary>
        public int ToolbarButtonsWidth=190;

        public ListForm(System.Windows.Forms.Form MotherForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The parent form becomes the grid's details form.
			Grid.DetailsForm = MotherForm;
		}

		/// <summary>
		/// This method and the Set, AddColumn, SetPattern, ShowColumn and BindColumn methods below
		/// only forward to Grid and keep no state in the form.
		/// </summary>
		public void SetConnection(Source MotherConnection)
		{
			Grid.SetConnection(MotherConnection);
		}

        public void SetTable(string TableName, string IDFieldName, string DateStampField, string RowStatusName)
		{
			Grid.SetTable(TableName, IDFieldName, DateStampField, RowStatusName);
		}

		public void SetHardFilter(string HardFilterString)
		{
			Grid.SetHardFilter(HardFilterString);
		}

		public void SetGroup(string GroupString)
		{
			Grid.SetGroup(GroupString);
		}

        public void SetSort(string SortString)
        {
            Grid.SetSort(SortString);
        }

        public void SetSyncInterval(int Interval)
        {
            Grid.SetSyncInterval(Interval);
        }



		/// <summary>
		/// Dodaje kolumny widoczne i ukryte
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="Table"></param>
		/// <param name="Type"></param>
		public void AddColumn(string Name, string Table, Type Type)
		{
			Grid.AddColumn(Name,Table,Type);
		}

		public void SetPattern(string Name, string Format)
		{
			Grid.SetPattern(Name, Format);
		}
		
        public void SetPattern(string Name, string Format, StringAlignment StringAlignment)
        {
            Grid.SetPattern(Name, Format, StringAlignment);
        }
		/// <summary>
		/// sets gui parameters for gui
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="Caption"></param>
		/// <param name="Width"></param>
		/// <param name="Filtrable"></param>
		public void ShowColumn(string Name, string Caption, int Width, bool Filtrable, Font Font)
		{
			Grid.ShowColumn(Name,Caption,Width,Filtrable,Font);
		}

		/// <summary>
		/// use row_modify_ created automatically in grid
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="DataView"></param>
		public void BindColumn(string Name, System.Windows.Forms.Control DataView)
		{
			Grid.BindColumn(Name,DataView);
		}
		/// <summary>
		/// use row_modify_ created automatically in grid
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="DataView"></param>
		public void BindColumn(string Name, System.Windows.Forms.ComboBox DataView)
		{
			Grid.BindColumn(Name,DataView);
		}
		/// <summary>
		/// use row_modify_ created automatically in grid
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="DataView"></param>
		public void BindColumn(string Name, System.Windows.Forms.DateTimePicker DataView)
		{
			Grid.BindColumn(Name,DataView);
		}
		/// <summary>
		/// use row_modify_ created automatically in grid
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="DataView"></param>
		/// <param name="DataRelationIDField">GID</param>
		/// <param name="dstIDField">IDEntity</param>
		public void BindColumn(string Name, System.Windows.Forms.ComboBox DataView, string DataRelationIDField, string dstIDField)
		{
			Grid.BindColumn(Name,DataView, DataRelationIDField, dstIDField);
		}
		/// <summary>
		/// use row_modify_ created automatically in grid
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="DataView"></param>
		/// <param name="DataRelationIDField">GID</param>
		/// <param name="dstIDField">IDEntity</param>
		public void BindColumn(string Name, Instynkt DataView, string DataRelationIDField, string dstIDField)
		{
			Grid.BindColumn(Name,DataView, DataRelationIDField, dstIDField);
		}

        /// <summary>
        /// Makes the column filterable with the given choices and builds a "Filtruj po
        /// &lt;caption&gt;" submenu, with a "Wyłącz" item followed by one item per choice, all
        /// wired to FiltrEnum.
        /// </summary>
        public void SetEnumColumn(string Name, string[] Posibilities)
        {
  			Column c = Grid.Connection.Columns[Name];

			c.Posibilities=Posibilities;
			c.Filtrable=true;
			c.StringAlignment=StringAlignment.Near;
            
            System.Windows.Forms.MenuItem mFiltrEnum  = new System.Windows.Forms.MenuItem("Filtruj po "+c.Caption);
            mFiltrEnum.MenuItems.Add("Wyłącz " + c.Caption, new System.EventHandler(FiltrEnum));
			for (int i=0; i< Posibilities.Length; i++)
			{
                mFiltrEnum.MenuItems.Add(Posibilities[i],new System.EventHandler(FiltrEnum));
			}
            this.mWidok.MenuItems.Add(FilterSetNr++, mFiltrEnum);
        }

        void FiltrEnum(object sender, System.EventArgs arg)
        {
        }


		public void AddOperation(string Name, OpFunction OperationHandler, bool[] VisibleTab)
		{
			Grid.AddOperation(Name, OperationHandler, VisibleTab);
		} 


        public bool Create(bool Chooser)
		{
            // A true argument opens the list as a chooser; false opens it as a plain view.
            if (Chooser)
                return Create(ListStateEnum.Choose);
            return Create(ListStateEnum.View);
        }

        public bool Create(ListStateEnum ListState)
        {

            // If the grid cannot be built, the method returns before any menu, toolbar or
            // ListState change.
            if (!Grid.Create())
                return false;

            this.ListState = ListState;
			// In Choose mode the OK and Cancel controls are shown and New, Edit, Delete, Show and
			// Print are hidden; View mode is the reverse. The filter buttons are left alone.
			bool oknowe = this.ListState==ListStateEnum.Choose;	
			
			tOk.Visible = oknowe;
			mOk.Visible = oknowe;
            mnSep1.Visible = oknowe;
			tCancel.Visible = oknowe;
			sep1.Visible = oknowe;
			tNew.Visible = !oknowe;
			mDodaj.Visible = !oknowe;
			tUpdate.Visible = !oknowe;
			mPopraw.Visible = !oknowe;
			tDel.Visible = !oknowe;
			mUsun.Visible = !oknowe;
			sep2.Visible = !oknowe;

			sep41.Visible = !oknowe;
			tShow.Visible = !oknowe;
			tPrint.Visible = !oknowe;
			sep4.Visible = !oknowe;

			// Sort items are numbered from 1 and only for columns with positive width and a
			// non-zero Number.
			int j=1;
			string ItemName;
			System.Windows.Forms.MenuItem mu;
			foreach (Column column in Grid.Connection.Columns)
			{
				if (column.Width > 0)
					if (column.Number != 0)
					{
						// For example, the third qualifying column "Nazwa" gets "&3 Nazwa", where
						// the ampersand makes 3 its access key. SortList later strips everything
						// up to the first space to recover the caption.
						ItemName = "&"+j+" "+column.Caption;
						mu = new System.Windows.Forms.MenuItem(ItemName, new System.EventHandler(SortList));
						mUporzadkuj.MenuItems.Add(j-1,mu);
						j++;
					}
			}

			
			// MakeSort raises this event, which keeps the sort menu checks in step with the grid.
			Grid.SortChanged += new EventHandler(SortChanged);

			Grid.KeyDown += new KeyEventHandler(Grid_KeyDown);
			Grid.MouseDown +=  new MouseEventHandler(Grid_MouseDown);

			FilterForm = new FilterForm(Grid.Connection.Columns);
			// The filter dialog edits a filter entry newly added to the grid's filter list.
			FilterForm.filter = Grid.Filters.Add();


			return true;
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The status timer is not owned by components, so it is disposed here.
				if (TimeRefresh != null) TimeRefresh.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ListForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mModul = new System.Windows.Forms.MenuItem();
			this.mOk = new System.Windows.Forms.MenuItem();
			this.mnSep1 = new System.Windows.Forms.MenuItem();
			this.mnPodglad = new System.Windows.Forms.MenuItem();
			this.mnDrukuj = new System.Windows.Forms.MenuItem();
			this.mnSep2 = new System.Windows.Forms.MenuItem();
			this.mCancel = new System.Windows.Forms.MenuItem();
			this.mWidok = new System.Windows.Forms.MenuItem();
			this.mFiltruj = new System.Windows.Forms.MenuItem();
			this.mWszystko = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mUporzadkuj = new System.Windows.Forms.MenuItem();
			this.mRosnaca = new System.Windows.Forms.MenuItem();
			this.mMalejaco = new System.Windows.Forms.MenuItem();
			this.sep32 = new System.Windows.Forms.MenuItem();
			this.mNarzedziaPas = new System.Windows.Forms.MenuItem();
			this.mInfo = new System.Windows.Forms.MenuItem();
			this.mStan = new System.Windows.Forms.MenuItem();
			this.sep31 = new System.Windows.Forms.MenuItem();
			this.mOdswiez = new System.Windows.Forms.MenuItem();
			this.mDokument = new System.Windows.Forms.MenuItem();
			this.mDodaj = new System.Windows.Forms.MenuItem();
			this.mPopraw = new System.Windows.Forms.MenuItem();
			this.mUsun = new System.Windows.Forms.MenuItem();
			this.sep41 = new System.Windows.Forms.MenuItem();
			this.mPokaz = new System.Windows.Forms.MenuItem();
			this.mDrukuj = new System.Windows.Forms.MenuItem();
			this.sep42 = new System.Windows.Forms.MenuItem();
			this.menuItem23 = new System.Windows.Forms.MenuItem();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.tOk = new System.Windows.Forms.ToolBarButton();
			this.tCancel = new System.Windows.Forms.ToolBarButton();
			this.sep1 = new System.Windows.Forms.ToolBarButton();
			this.tNew = new System.Windows.Forms.ToolBarButton();
			this.tUpdate = new System.Windows.Forms.ToolBarButton();
			this.tDel = new System.Windows.Forms.ToolBarButton();
			this.sep2 = new System.Windows.Forms.ToolBarButton();
			this.tShow = new System.Windows.Forms.ToolBarButton();
			this.tPrint = new System.Windows.Forms.ToolBarButton();
			this.sep4 = new System.Windows.Forms.ToolBarButton();
			this.tFiltr = new System.Windows.Forms.ToolBarButton();
			this.tAll = new System.Windows.Forms.ToolBarButton();
			this.ToolBarImages = new System.Windows.Forms.ImageList(this.components);
			this.lCurCzas = new System.Windows.Forms.Label();
			this.lCzas = new System.Windows.Forms.Label();
			this.lCurData = new System.Windows.Forms.Label();
			this.lData = new System.Windows.Forms.Label();
			this.lCurUser = new System.Windows.Forms.Label();
			this.lUser = new System.Windows.Forms.Label();
			this.Grid = new Dalrilin.Grid();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mModul,
            this.mWidok,
            this.mDokument});
			// 
			// mModul
			// 
			this.mModul.Index = 0;
			this.mModul.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mOk,
            this.mnSep1,
            this.mnPodglad,
            this.mnDrukuj,
            this.mnSep2,
            this.mCancel});
			this.mModul.Text = "Moduł";
			// 
			// mOk
			// 
			this.mOk.Index = 0;
			this.mOk.Text = "Zaakceptuj";
			this.mOk.Visible = false;
			this.mOk.Click += new System.EventHandler(this.mOk_Click);
			// 
			// mnSep1
			// 
			this.mnSep1.Index = 1;
			this.mnSep1.Text = "-";
			this.mnSep1.Visible = false;
			// 
			// mnPodglad
			// 
			this.mnPodglad.Index = 2;
			this.mnPodglad.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.mnPodglad.Text = "Podglad wydruku...";
			this.mnPodglad.Click += new System.EventHandler(this.mnPodglad_Click);
			// 
			// mnDrukuj
			// 
			this.mnDrukuj.Index = 3;
			this.mnDrukuj.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.mnDrukuj.Text = "Drukuj";
			this.mnDrukuj.Click += new System.EventHandler(this.mnDrukuj_Click);
			// 
			// mnSep2
			// 
			this.mnSep2.Index = 4;
			this.mnSep2.Text = "-";
			// 
			// mCancel
			// 
			this.mCancel.Index = 5;
			this.mCancel.Text = "Zamknij";
			this.mCancel.Click += new System.EventHandler(this.mCancel_Click);
			// 
			// mWidok
			// 
			this.mWidok.Index = 1;
			this.mWidok.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mFiltruj,
            this.mWszystko,
            this.menuItem2,
            this.mUporzadkuj,
            this.mRosnaca,
            this.mMalejaco,
            this.sep32,
            this.mNarzedziaPas,
            this.mInfo,
            this.mStan,
            this.sep31,
            this.mOdswiez});
			this.mWidok.Text = "Widok";
			// 
			// mFiltruj
			// 
			this.mFiltruj.Index = 0;
			this.mFiltruj.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.mFiltruj.Text = "Filtruj";
			this.mFiltruj.Click += new System.EventHandler(this.mFiltruj_Click);
			// 
			// mWszystko
			// 
			this.mWszystko.Index = 1;
			this.mWszystko.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
			this.mWszystko.Text = "Pokaż wszystko";
			this.mWszystko.Click += new System.EventHandler(this.mWszystko_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "-";
			// 
			// mUporzadkuj
			// 
			this.mUporzadkuj.Index = 3;
			this.mUporzadkuj.Text = "Uporządkuj wg";
			// 
			// mRosnaca
			// 
			this.mRosnaca.Checked = true;
			this.mRosnaca.Index = 4;
			this.mRosnaca.Text = "Rosnąco";
			this.mRosnaca.Click += new System.EventHandler(this.SortList);
			// 
			// mMalejaco
			// 
			this.mMalejaco.Index = 5;
			this.mMalejaco.Text = "Malejąco";
			this.mMalejaco.Click += new System.EventHandler(this.SortList);
			// 
			// sep32
			// 
			this.sep32.Index = 6;
			this.sep32.Text = "-";
			// 
			// mNarzedziaPas
			// 
			this.mNarzedziaPas.Index = 7;
			this.mNarzedziaPas.Text = "Pasek narzędzi";
			// 
			// mInfo
			// 
			this.mInfo.Index = 8;
			this.mInfo.Text = "Pasek informacji";
			// 
			// mStan
			// 
			this.mStan.Index = 9;
			this.mStan.Text = "Pasek stanu";
			// 
			// sep31
			// 
			this.sep31.Index = 10;
			this.sep31.Text = "-";
			// 
			// mOdswiez
			// 
			this.mOdswiez.Index = 11;
			this.mOdswiez.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.mOdswiez.Text = "Odśwież";
			this.mOdswiez.Click += new System.EventHandler(this.mOdswiez_Click);
			// 
			// mDokument
			// 
			this.mDokument.Index = 2;
			this.mDokument.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mDodaj,
            this.mPopraw,
            this.mUsun,
            this.sep41,
            this.mPokaz,
            this.mDrukuj,
            this.sep42});
			this.mDokument.Text = "Pozycja";
			// 
			// mDodaj
			// 
			this.mDodaj.Index = 0;
			this.mDodaj.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.mDodaj.Text = "Dodaj";
			this.mDodaj.Click += new System.EventHandler(this.mDodaj_Click);
			// 
			// mPopraw
			// 
			this.mPopraw.Index = 1;
			this.mPopraw.Text = "Popraw";
			this.mPopraw.Click += new System.EventHandler(this.mPopraw_Click);
			// 
			// mUsun
			// 
			this.mUsun.Index = 2;
			this.mUsun.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.mUsun.Text = "Usun";
			this.mUsun.Click += new System.EventHandler(this.mUsun_Click);
			// 
			// sep41
			// 
			this.sep41.Index = 3;
			this.sep41.Text = "-";
			// 
			// mPokaz
			// 
			this.mPokaz.Index = 4;
			this.mPokaz.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.mPokaz.Text = "Pokaż";
			this.mPokaz.Click += new System.EventHandler(this.mPokaz_Click);
			// 
			// mDrukuj
			// 
			this.mDrukuj.Index = 5;
			this.mDrukuj.Text = "Drukuj";
			this.mDrukuj.Visible = false;
			// 
			// sep42
			// 
			this.sep42.Index = 6;
			this.sep42.Text = "-";
			this.sep42.Visible = false;
			// 
			// menuItem23
			// 
			this.menuItem23.Index = -1;
			this.menuItem23.Text = "Numeru";
			this.menuItem23.Click += new System.EventHandler(this.SortList);
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tOk,
            this.tCancel,
            this.sep1,
            this.tNew,
            this.tUpdate,
            this.tDel,
            this.sep2,
            this.tShow,
            this.tPrint,
            this.sep4,
            this.tFiltr,
            this.tAll});
			this.toolBar.ButtonSize = new System.Drawing.Size(26, 20);
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.ToolBarImages;
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(742, 25);
			this.toolBar.TabIndex = 0;
			this.toolBar.Wrappable = false;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// tOk
			// 
			this.tOk.ImageIndex = 0;
			this.tOk.Tag = "Ok";
			this.tOk.ToolTipText = "Wybór zaznaczonego rekordu";
			this.tOk.Visible = false;
			// 
			// tCancel
			// 
			this.tCancel.ImageIndex = 1;
			this.tCancel.Tag = "Cancel";
			this.tCancel.ToolTipText = "Zamknięcie okna";
			this.tCancel.Visible = false;
			// 
			// sep1
			// 
			this.sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.sep1.Visible = false;
			// 
			// tNew
			// 
			this.tNew.ImageIndex = 2;
			this.tNew.Tag = "New";
			this.tNew.ToolTipText = "Utworzenie nowego rekordu";
			// 
			// tUpdate
			// 
			this.tUpdate.ImageIndex = 3;
			this.tUpdate.Tag = "Edit";
			this.tUpdate.ToolTipText = "Zmiana wartości w zaznaczonym rekordzie";
			// 
			// tDel
			// 
			this.tDel.ImageIndex = 4;
			this.tDel.Tag = "Delete";
			this.tDel.ToolTipText = "Skasowanie zaznaczonego rekordu";
			// 
			// sep2
			// 
			this.sep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tShow
			// 
			this.tShow.ImageIndex = 5;
			this.tShow.Tag = "Show";
			this.tShow.ToolTipText = "Pokazanie danych z zaznaczonego rekordu";
			// 
			// tPrint
			// 
			this.tPrint.ImageIndex = 6;
			this.tPrint.Tag = "Print";
			this.tPrint.ToolTipText = "Wydruk danych z zaznaczonego rekordu";
			// 
			// sep4
			// 
			this.sep4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tFiltr
			// 
			this.tFiltr.ImageIndex = 7;
			this.tFiltr.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tFiltr.Tag = "Filter";
			this.tFiltr.ToolTipText = "Filtracja danych w tabeli";
			// 
			// tAll
			// 
			this.tAll.ImageIndex = 8;
			this.tAll.Tag = "All";
			this.tAll.ToolTipText = "Pokazanie wszystkich danych";
			// 
			// ToolBarImages
			// 
			this.ToolBarImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ToolBarImages.ImageSize = new System.Drawing.Size(16, 16);
			this.ToolBarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ToolBarImages.ImageStream")));
			this.ToolBarImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lCurCzas
			// 
			this.lCurCzas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lCurCzas.Location = new System.Drawing.Point(680, 5);
			this.lCurCzas.Name = "lCurCzas";
			this.lCurCzas.Size = new System.Drawing.Size(55, 16);
			this.lCurCzas.TabIndex = 17;
			this.lCurCzas.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lCzas
			// 
			this.lCzas.Location = new System.Drawing.Point(650, 5);
			this.lCzas.Name = "lCzas";
			this.lCzas.Size = new System.Drawing.Size(40, 16);
			this.lCzas.TabIndex = 16;
			this.lCzas.Text = "Czas:";
			this.lCzas.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lCurData
			// 
			this.lCurData.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lCurData.Location = new System.Drawing.Point(576, 5);
			this.lCurData.Name = "lCurData";
			this.lCurData.Size = new System.Drawing.Size(69, 16);
			this.lCurData.TabIndex = 15;
			this.lCurData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lData
			// 
			this.lData.Location = new System.Drawing.Point(546, 5);
			this.lData.Name = "lData";
			this.lData.Size = new System.Drawing.Size(32, 16);
			this.lData.TabIndex = 14;
			this.lData.Text = "Data:";
			this.lData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lCurUser
			// 
			this.lCurUser.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lCurUser.Location = new System.Drawing.Point(404, 5);
			this.lCurUser.Name = "lCurUser";
			this.lCurUser.Size = new System.Drawing.Size(138, 16);
			this.lCurUser.TabIndex = 13;
			this.lCurUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lUser
			// 
			this.lUser.Location = new System.Drawing.Point(341, 5);
			this.lUser.Name = "lUser";
			this.lUser.Size = new System.Drawing.Size(65, 16);
			this.lUser.TabIndex = 12;
			this.lUser.Text = "Użytkownik:";
			this.lUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Grid
			// 
			this.Grid.AllowSorting = false;
			this.Grid.AlternatingBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(248)))));
			this.Grid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Grid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.Grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Grid.CaptionVisible = false;
			this.Grid.DataMember = "";
			this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Grid.FlatMode = true;
			this.Grid.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.Grid.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(234)))));
			this.Grid.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(194)))));
			this.Grid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.Grid.Location = new System.Drawing.Point(0, 25);
			this.Grid.Name = "Grid";
			this.Grid.ReadOnly = true;
			this.Grid.RowHeadersVisible = false;
			this.Grid.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(180)))), ((int)(((byte)(191)))));
			this.Grid.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.Grid.Size = new System.Drawing.Size(742, 297);
			this.Grid.TabIndex = 18;
			// 
			// ListForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(742, 322);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.Grid,
            this.lCurUser,
            this.lCurCzas,
            this.lCzas,
            this.lCurData,
            this.lData,
            this.lUser,
            this.toolBar});
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "ListForm";
			this.Text = "frmKontrahenci";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListForm_KeyDown);
			this.Resize += new System.EventHandler(this.ListForm_Resize);
			this.Load += new System.EventHandler(this.ListForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion

        /// <summary>
        /// Handles three kinds of sender: the Rosnąco item, the Malejąco item, or a column item
        /// from Uporządkuj wg. Either way it ends by re-sorting the grid.
        /// </summary>
        private void SortList(object sender, System.EventArgs arg)
        {
            if (sender.Equals(mRosnaca))
            {
                mRosnaca.Checked = true;
                mMalejaco.Checked = false;
                Grid.SortAscent = true;
            }
            else if (sender.Equals(mMalejaco))
            {
                mRosnaca.Checked = false;
                mMalejaco.Checked = true;
                Grid.SortAscent = false;
            }
            else
            {
                int sortedColumn = 0;

                string c = ((System.Windows.Forms.MenuItem)sender).Text;
                // "&2 Cena" becomes "Cena".
                c = c.Substring(c.IndexOf(' ') + 1);

                // The column index counts every positive-width column before the caption match.
                // For example, with A (width 0), B (80) and C (60), choosing C gives 1, because A
                // is skipped and B is counted.
                foreach (Column column in Grid.Connection.Columns)
                {
                    if (column.Caption == c) break;
                    if (column.Width > 0) sortedColumn++;
                }

                Grid.SortedColumn = sortedColumn;
            }

            // MakeSort applies the sort to the view, stores it under the registry path when one is
            // set, and raises SortChanged.
            Grid.MakeSort();
        }

        private void SortChanged(object sender, System.EventArgs arg)
        {
            // Checks the item whose menu index plus one equals SortedColumn, so SortedColumn 2
            // checks the item at index 1.
            for (int i = 0; i < mUporzadkuj.MenuItems.Count; i++)
                if (mUporzadkuj.MenuItems[i].Index+1 == Grid.SortedColumn)
                    mUporzadkuj.MenuItems[i].Checked = true;
                else
                    mUporzadkuj.MenuItems[i].Checked = false;

            if (Grid.SortAscent)
            {
                mRosnaca.Checked = true;
                mMalejaco.Checked = false;
            }
            else
            {
                mRosnaca.Checked = false;
                mMalejaco.Checked = true;
            }
        }

        private void mOk_Click(object sender, System.EventArgs e)
        {
            // With an empty list the form closes without setting DialogResult to OK.
            if (Grid.dataView.Count > 0) this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void mCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void mOdswiez_Click(object sender, System.EventArgs e)
        {
            Grid.RefreshSource();
        }

        private void mDodaj_Click(object sender, System.EventArgs e)
        {
            Grid.AddRow();
        }

        private void mPopraw_Click(object sender, System.EventArgs e)
        {
            Grid.ModifyRow();
        }

        private void mUsun_Click(object sender, System.EventArgs e)
        {
            // The first selected value must be a boxed long, or the unboxing cast throws.
            Grid.DeleteRow((long)SelectedData[0]);
        }

        private void mPokaz_Click(object sender, System.EventArgs e)
        {
            Grid.ViewRow();
        }

        private void mFiltruj_Click(object sender, System.EventArgs e)
        {
            // The toggle button's pressed state is set afterwards from the resulting filter text,
            // overriding the toggle that the click itself caused.
            FilterForm.OpenFilter();

            if ((FilterForm.filter.FilterString != null) && (FilterForm.filter.FilterString != ""))
                tFiltr.Pushed = true;
            else
                tFiltr.Pushed = false;
        }

        private void mWszystko_Click(object sender, System.EventArgs e)
        {
            // Clears the row filter straight on the grid's view.
            Grid.dataView.RowFilter = "";
            tFiltr.Pushed = false;
        }

        private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The handlers are called with null arguments, so they must not use sender or e. A
            // button with a null Tag, or any other tag, falls to the default branch.
            switch ((string)e.Button.Tag)
            {
                case "Ok":
                    mOk_Click(null, null);
                    break;
                case "Cancel":
                    mCancel_Click(null, null);
                    break;
                case "New":
                    mDodaj_Click(null, null);
                    break;
                case "Edit":
                   mPopraw_Click(null, null);
                    break;
                case "Delete":
                    mUsun_Click(null, null);
                    break;
                case "Show":
                    mPokaz_Click(null, null);
                    break;
                case "Print":
                    mnDrukuj_Click(null, null);
                    break;
                case "Filter":
                    mFiltruj_Click(null, null);
                    break;
                case "All":
                    mWszystko_Click(null, null);
                    break;
                default:
                    FiltrEnum(new MenuItem(e.Button.Text), null);
                    break;
            }
        }

        private void Grid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A double left click on a cell accepts the row in Choose mode and edits it otherwise.
            if (e.Clicks == 2)
                if (e.Button == MouseButtons.Left)
                    if (Grid.HitTest(e.X,e.Y).Type == DataGrid.HitTestType.Cell)
                    {
                        if (ListState == ListStateEnum.Choose) this.mOk_Click(null, null);
                        else Grid.ModifyRow();
                    }
        }

        private void Grid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Return:
                    if (ListState == ListStateEnum.Choose) this.mOk_Click(null, null);
                    else Grid.ModifyRow();
                    break;
                case Keys.Escape:
                    // Escape closes from the grid only in View mode; in Choose mode
                    // ListForm_KeyDown handles it, since KeyPreview routes keys to the form first.
                    if (ListState == ListStateEnum.View) this.mCancel_Click(null, null);
                    break;
            }
        }

        private void ListForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (ListState == ListStateEnum.Choose)) this.mCancel_Click(null, null);
        }

        private void ListForm_Load(object sender, System.EventArgs e)
        {
            StatusInit();

            this.ActiveControl = Grid;
            // The first cell is selected only when the grid has rows.
            if (Grid.Count > 0) Grid.CurrentCell = new DataGridCell(0, 0);
        }

        private void ActivateGrid(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Timer Activator=(System.Windows.Forms.Timer)sender;
            // The sender must be the Timer; stopping and disposing it here makes it fire only
            // once.
            Activator.Stop();
            Activator.Dispose();
            Grid.CurrentCell = new DataGridCell(0, 0);
            // Setting two different cells in a row makes the current cell change twice.
            Grid.CurrentCell = new DataGridCell(0, 1);
        }

        private void StatusInit()
        {
            // Reads the user name from the grid's connection, so a connection must be set before
            // the form loads.
            lCurUser.Text = Grid.Connection.CurrentUser.Name;
            TimeDiff = new TimeSpan(0);
            TimeRefresh = new System.Windows.Forms.Timer();
            TimeRefresh.Interval = 500;
            TimeRefresh.Tick += new System.EventHandler(StatusRefresh);
            TimeRefresh.Enabled = true;
            // The labels are filled at once rather than blank for the first 500 ms tick.
            StatusRefresh(null, null);
            TimeRefresh.Start();
        }

        private void StatusRefresh(object sender, System.EventArgs e)
        {
            System.DateTime d = System.DateTime.Now.Add(TimeDiff);
            lCurData.Text = d.ToShortDateString();
            lCurCzas.Text = d.ToLongTimeString();
        }

        private void ListForm_Resize(object sender, System.EventArgs e)
        {
            // The space left after ToolbarButtonsWidth decides which labels fit. At Width 742 with
            // 190 reserved, 552 is left, so all show and the user label moves to 337. At Width
            // 500, 310 is left: the user label hides and the date label sits at 300.
            if (this.Width - ToolbarButtonsWidth > 395)
			{
				lUser.Left = this.Width - 405;
				lCurUser.Left = this.Width - 340;
				lUser.Visible=true;
				lCurUser.Visible=true;
			}
			else
			{
				lUser.Visible=false;
				lCurUser.Visible=false;
			}
            if (this.Width - ToolbarButtonsWidth > 190)
			{
				lData.Left = this.Width - 200;
				lCurData.Left = this.Width - 170;
				lData.Visible=true;
				lCurData.Visible=true;
			}
			else
			{
				lData.Visible=false;
				lCurData.Visible=false;
			}
            if (this.Width - ToolbarButtonsWidth > 90)
			{
				lCzas.Left = this.Width - 100;
				lCurCzas.Left = this.Width - 70;
				lCzas.Visible = true;
				lCurCzas.Visible = true;
			}
			else
			{
				lCzas.Visible = false;
				lCurCzas.Visible = false;
			}
		}

		private void mnPodglad_Click(object sender, System.EventArgs e)
		{
			// Subscribers receive this form as sender and an argument built with a null row.
			if (PreviewPrintEvent != null) this.PreviewPrintEvent.Invoke(this, new Grid.RowEventArg(null));
		}

		private void mnDrukuj_Click(object sender, System.EventArgs e)
		{
			// The toolbar's Print button also lands here through its "Print" tag.
			if (PrintEvent != null) this.PrintEvent.Invoke(this, new Grid.RowEventArg(null));
		}


    }

}

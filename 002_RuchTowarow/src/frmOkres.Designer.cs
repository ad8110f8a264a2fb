namespace RuchTowarow
{
  partial class frmOkres
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.cmdOK = new System.Windows.Forms.Button();
      this.cmdCancel = new System.Windows.Forms.Button();
      this.dtpMiesiac = new System.Windows.Forms.DateTimePicker();
      this.pnMiesiac = new System.Windows.Forms.Panel();
      this.lDateTo = new System.Windows.Forms.Label();
      this.dtpDateTo = new System.Windows.Forms.DateTimePicker();
      this.lDateFrom = new System.Windows.Forms.Label();
      this.dtpDateFrom = new System.Windows.Forms.DateTimePicker();
      this.lMiesiac = new System.Windows.Forms.Label();
      this.pnMiesiac.SuspendLayout();
      this.SuspendLayout();
      // 
      // cmdOK
      // 
      this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.cmdOK.Location = new System.Drawing.Point(55, 68);
      this.cmdOK.Name = "cmdOK";
      this.cmdOK.Size = new System.Drawing.Size(75, 23);
      this.cmdOK.TabIndex = 3;
      this.cmdOK.Text = "&OK";
      this.cmdOK.UseVisualStyleBackColor = true;
      this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);
      // 
      // cmdCancel
      // 
      this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cmdCancel.Location = new System.Drawing.Point(135, 68);
      this.cmdCancel.Name = "cmdCancel";
      this.cmdCancel.Size = new System.Drawing.Size(75, 23);
      this.cmdCancel.TabIndex = 4;
      this.cmdCancel.Text = "&Anuluj";
      this.cmdCancel.UseVisualStyleBackColor = true;
      this.cmdCancel.Click += new System.EventHandler(this.CmdCancelClick);
      // 
      // dtpMiesiac
      // 
      this.dtpMiesiac.CustomFormat = "MMMM-yyyy";
      this.dtpMiesiac.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.dtpMiesiac.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtpMiesiac.Location = new System.Drawing.Point(89, 12);
      this.dtpMiesiac.Name = "dtpMiesiac";
      this.dtpMiesiac.Size = new System.Drawing.Size(130, 23);
      this.dtpMiesiac.TabIndex = 0;
      // 
      // pnMiesiac
      // 
      this.pnMiesiac.Controls.Add(this.dtpMiesiac);
      this.pnMiesiac.Controls.Add(this.lDateTo);
      this.pnMiesiac.Controls.Add(this.dtpDateTo);
      this.pnMiesiac.Controls.Add(this.dtpDateFrom);
      this.pnMiesiac.Controls.Add(this.lMiesiac);
      this.pnMiesiac.Controls.Add(this.lDateFrom);
      this.pnMiesiac.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnMiesiac.Location = new System.Drawing.Point(0, 0);
      this.pnMiesiac.Name = "pnMiesiac";
      this.pnMiesiac.Size = new System.Drawing.Size(222, 62);
      this.pnMiesiac.TabIndex = 3;
      // 
      // lDateTo
      // 
      this.lDateTo.Location = new System.Drawing.Point(4, 36);
      this.lDateTo.Name = "lDateTo";
      this.lDateTo.Size = new System.Drawing.Size(104, 16);
      this.lDateTo.TabIndex = 5;
      this.lDateTo.Text = "Data końcowa:";
      // 
      // dtpDateTo
      // 
      this.dtpDateTo.CustomFormat = "dd-MM-yyyy";
      this.dtpDateTo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.dtpDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtpDateTo.Location = new System.Drawing.Point(114, 32);
      this.dtpDateTo.Name = "dtpDateTo";
      this.dtpDateTo.Size = new System.Drawing.Size(96, 23);
      this.dtpDateTo.TabIndex = 2;
      this.dtpDateTo.ValueChanged += new System.EventHandler(this.DtpDateToValueChanged);
      // 
      // lDateFrom
      // 
      this.lDateFrom.Location = new System.Drawing.Point(4, 9);
      this.lDateFrom.Name = "lDateFrom";
      this.lDateFrom.Size = new System.Drawing.Size(104, 16);
      this.lDateFrom.TabIndex = 3;
      this.lDateFrom.Text = "Data początkowa:";
      // 
      // dtpDateFrom
      // 
      this.dtpDateFrom.CustomFormat = "dd-MM-yyyy";
      this.dtpDateFrom.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.dtpDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtpDateFrom.Location = new System.Drawing.Point(114, 5);
      this.dtpDateFrom.Name = "dtpDateFrom";
      this.dtpDateFrom.Size = new System.Drawing.Size(96, 23);
      this.dtpDateFrom.TabIndex = 1;
      this.dtpDateFrom.ValueChanged += new System.EventHandler(this.DtpDateFromValueChanged);
      // 
      // lMiesiac
      // 
      this.lMiesiac.Location = new System.Drawing.Point(4, 17);
      this.lMiesiac.Name = "lMiesiac";
      this.lMiesiac.Size = new System.Drawing.Size(92, 16);
      this.lMiesiac.TabIndex = 0;
      this.lMiesiac.Text = "Wybierz miesiąc:";
      // 
      // frmOkres
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(222, 101);
      this.ControlBox = false;
      this.Controls.Add(this.pnMiesiac);
      this.Controls.Add(this.cmdCancel);
      this.Controls.Add(this.cmdOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "frmOkres";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Okres";
      this.Load += new System.EventHandler(this.FrmOkresLoad);
      this.pnMiesiac.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Label lDateFrom;
    private System.Windows.Forms.Label lDateTo;
    private System.Windows.Forms.Label lMiesiac;
    private System.Windows.Forms.DateTimePicker dtpDateFrom;
    private System.Windows.Forms.DateTimePicker dtpDateTo;
    private System.Windows.Forms.Panel pnMiesiac;
    private System.Windows.Forms.DateTimePicker dtpMiesiac;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;
  }
}

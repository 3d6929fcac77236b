/*
 * Edits one SetData.TxInfo record in a dialog. The record holds the source data format
 * (fixed-length text, comma-separated text, quoted comma-separated text, an Access table or an
 * Excel sheet), the source path, the target file name, the field count, each field's width and,
 * for Access and Excel, the source column each field takes. Load copies the record into the
 * controls while SetFlag is set, and most change handlers then write each user edit straight back
 * into SetDat and set 変更. DspBhtFld draws ten rows of field settings starting at TopFld, and ▲/▼
 * move that window. For Access and Excel, ConnectDataBase opens the shared OleDbConnection,
 * ﾃｰﾌﾞﾙﾘｽLB表示 lists the tables or sheets, and GetTableField loads the column names into the row
 * combos before the connection is closed again. Save validates every input, writes a settings file
 * beside the source and closes, and closing with 変更 still set asks for confirmation.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;

namespace SetSendInfo
{
  /// <summary>
  /// Dialog that edits one SetData.TxInfo in place: the source format, the source file or table,
  /// the target file name, the field count, the field widths and the column each field takes.
  /// </summary>
  public class 送信情報設定 : Form
  {
    /// <summary>
    /// The record being edited. The change handlers, the browse button, the Enter check and Save
    /// assign into it as they run, and Cancel only closes the dialog.
    /// </summary>
    SetData.TxInfo SetDat;
    /// <summary>
    /// Shared OLE DB connection. ConnectDataBase closes it if it is open and reopens it for the
    /// current source, and ﾃｰﾌﾞﾙﾘｽLB表示 and TableLB_SelectedIndexChanged close it once the column
    /// names are read.
    /// </summary>
    OleDbConnection dbcn = new OleDbConnection();
    /// <summary>
    /// Row controls of panel1 indexed by visible row: index i holds the label, width box and column
    /// combo of the row that shows field TopFld+i.
    /// </summary>
    private Label[] BFLabel;
    private TextBox[] BFTB;
    private ComboBox[] TFCB;
    /// <summary>
    /// Set by user edits and by reading a table's columns. It is cleared at the end of Load and
    /// after a successful save, and FormClosing reads it to decide whether to ask.
    /// </summary>
    private bool 変更;
    /// <summary>
    /// While true, the change handlers skip their work, so values filled in by code neither set 変更
    /// nor write back into SetDat.
    /// </summary>
    private bool SetFlag;               // 画面の setting flag
    /// <summary>
    /// Read and written only by 送信ﾃﾞｰﾀTB_KeyUp.
    /// </summary>
    private bool MsgFlag;               // 送信ﾃﾞｰﾀTBのｴﾗｰﾒｯｾｰｼﾞ表示後
    /// <summary>
    /// Index of the field shown in the first of the ten visible rows; visible row i edits field
    /// TopFld+i.
    /// </summary>
    private int TopFld;                 // setting top # of Dat

    /// <summary>
    /// Designer-created row controls. Apart from Load, the code reaches them only through BFTB,
    /// TFCB and BFLabel by row index.
    /// </summary>
    private TextBox BFTB10;
    private TextBox BFTB9;
    private TextBox BFTB8;
    private TextBox BFTB7;
    private TextBox BFTB6;
    private TextBox BFTB5;
    private TextBox BFTB4;
    private TextBox BFTB3;
    private TextBox BFTB2;
    private TextBox BFTB1;
    private ComboBox TFCB10;
    private ComboBox TFCB9;
    private ComboBox TFCB8;
    private ComboBox TFCB7;
    private ComboBox TFCB6;
    private ComboBox TFCB5;
    private ComboBox TFCB4;
    private ComboBox TFCB3;
    private Label BFLabel1;
    private Label BFLabel2;
    private Label BFLabel3;
    private Label BFLabel4;
    private Label BFLabel5;
    private Label BFLabel6;
    private Label BFLabel7;
    private Label BFLabel8;
    private Label BFLabel9;
    private Label BFLabel10;
    private ComboBox TFCB2;
    private ComboBox TFCB1;
    private Button DownBtn;
    private Button UpBtn;
    private Button 取消Btn;
    private Button 保存Btn;
    private Panel panel1;
    private TextBox BhtFldTB;
    private Label label4;
    private TextBox BhtFileTB;
    private Label label3;
    private Label DbTableFldLB;
    private Label BFieldLabel;
    private Label label5;
    private ComboBox 送信ﾃﾞｰﾀ形式CB;
    private Button 送信ﾃﾞｰﾀ参照Btn;
    private TextBox 送信ﾃﾞｰﾀTB;
    private Label 送信ﾃﾞｰﾀLB;
    private Panel ﾃｰﾌﾞﾙﾘｽﾄPN;
    private Label ﾃﾞｰﾀｿｰｽLB;
    private ListBox TableLB;
    /// <summary>
    /// One builder shared by every method for messages, paths and the connection string. Each use
    /// starts with Clear, so a method must finish its text before calling another method that uses
    /// sb.
    /// </summary>
    StringBuilder sb = new StringBuilder(1000);
    /// <summary>
    /// Each entry is padded to six characters so a padded extension matches only a whole entry:
    /// ".xls" becomes ".xls  " and matches, while ".xl" becomes ".xl   " and does not.
    /// </summary>
    string ErrExt = ".mdb  .accdb.xls  .xlsx .exe  ";
    /// <summary>
    /// Entries are four characters long and checked with PadRight(4), so ".pd3" matches and ".pd"
    /// does not.
    /// </summary>
    string ErrBhtExt = ".pd3.pd4.fn3.fn4.jpg.wav.bnf.tmp.exe.mdb.xls.";

    /// <summary>
    /// Browse dialog. 送信ﾃﾞｰﾀ参照Btn_Click sets its folder, file name, title and filter before each
    /// showing.
    /// </summary>
    private OpenFileDialog 送信ﾃﾞｰﾀDlg;       // DB file指定ダイアログ
    private Label label1;
    private Label 設定ﾌｧｲﾙ;
    private System.ComponentModel.Container components;

    /// <summary>
    /// The arrays are sized here but filled only in Load, after the designer controls exist.
    /// </summary>
    public 送信情報設定( SetData.TxInfo sd )
    {
      InitializeComponent();
      SetDat = sd;

//    ﾊﾟﾈﾙに配置したLabel,TextBox,ComboBoxを配列に格納
      BFLabel = new Label[10];
      BFTB = new TextBox[10];
      TFCB = new ComboBox[10];
    }

    /// <summary>
    /// ReleaseControlArrays drops the control arrays before the base class disposes the controls
    /// themselves.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Runs on every dispose, whether or not disposing is set, and only drops the array
      // references. The controls stay children of the form and are disposed through base.Dispose.
      ReleaseControlArrays();
      if ( disposing ) {
        if ( components != null )
          components.Dispose();
      }
      base.Dispose( disposing );
    }
    void ReleaseControlArrays()
    {
      BFTB = null;
      TFCB = null;
      BFLabel = null;
    }

    /// <summary>
    /// Designer layout. Every width box shares BFTB1_TextChanged and BFTB1_KeyPress, and every
    /// column combo shares TFCB1_SelectedIndexChanged and CB_KeyPress, so those handlers find their
    /// row by comparing sender with the arrays. The MaxLength values match the key rules: 4 digits
    /// for widths up to 8192, 2 for field counts up to 30, and 12 for an 8.3 target name. All rows
    /// start hidden and ▲/▼ start disabled until DspBhtFld sets them.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.BFTB10 = new System.Windows.Forms.TextBox();
      this.BFTB9 = new System.Windows.Forms.TextBox();
      this.BFTB8 = new System.Windows.Forms.TextBox();
      this.BFTB7 = new System.Windows.Forms.TextBox();
      this.BFTB6 = new System.Windows.Forms.TextBox();
      this.BFTB5 = new System.Windows.Forms.TextBox();
      this.BFTB4 = new System.Windows.Forms.TextBox();
      this.BFTB3 = new System.Windows.Forms.TextBox();
      this.BFTB2 = new System.Windows.Forms.TextBox();
      this.BFTB1 = new System.Windows.Forms.TextBox();
      this.TFCB10 = new System.Windows.Forms.ComboBox();
      this.TFCB9 = new System.Windows.Forms.ComboBox();
      this.TFCB8 = new System.Windows.Forms.ComboBox();
      this.TFCB7 = new System.Windows.Forms.ComboBox();
      this.TFCB6 = new System.Windows.Forms.ComboBox();
      this.TFCB5 = new System.Windows.Forms.ComboBox();
      this.TFCB4 = new System.Windows.Forms.ComboBox();
      this.TFCB3 = new System.Windows.Forms.ComboBox();
      this.BFLabel10 = new System.Windows.Forms.Label();
      this.BFLabel9 = new System.Windows.Forms.Label();
      this.BFLabel8 = new System.Windows.Forms.Label();
      this.BFLabel7 = new System.Windows.Forms.Label();
      this.TFCB2 = new System.Windows.Forms.ComboBox();
      this.TFCB1 = new System.Windows.Forms.ComboBox();
      this.BFLabel6 = new System.Windows.Forms.Label();
      this.BFLabel5 = new System.Windows.Forms.Label();
      this.BFLabel4 = new System.Windows.Forms.Label();
      this.BFLabel3 = new System.Windows.Forms.Label();
      this.BFLabel2 = new System.Windows.Forms.Label();
      this.BFLabel1 = new System.Windows.Forms.Label();
      this.DownBtn = new System.Windows.Forms.Button();
      this.UpBtn = new System.Windows.Forms.Button();
      this.取消Btn = new System.Windows.Forms.Button();
      this.保存Btn = new System.Windows.Forms.Button();
      this.BhtFldTB = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.BhtFileTB = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.DbTableFldLB = new System.Windows.Forms.Label();
      this.BFieldLabel = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.送信ﾃﾞｰﾀ形式CB = new System.Windows.Forms.ComboBox();
      this.送信ﾃﾞｰﾀ参照Btn = new System.Windows.Forms.Button();
      this.送信ﾃﾞｰﾀTB = new System.Windows.Forms.TextBox();
      this.送信ﾃﾞｰﾀLB = new System.Windows.Forms.Label();
      this.ﾃｰﾌﾞﾙﾘｽﾄPN = new System.Windows.Forms.Panel();
      this.ﾃﾞｰﾀｿｰｽLB = new System.Windows.Forms.Label();
      this.TableLB = new System.Windows.Forms.ListBox();
      this.送信ﾃﾞｰﾀDlg = new System.Windows.Forms.OpenFileDialog();
      this.label1 = new System.Windows.Forms.Label();
      this.設定ﾌｧｲﾙ = new System.Windows.Forms.Label();
      this.panel1.SuspendLayout();
      this.ﾃｰﾌﾞﾙﾘｽﾄPN.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.LightBlue;
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.BFTB10);
      this.panel1.Controls.Add(this.BFTB9);
      this.panel1.Controls.Add(this.BFTB8);
      this.panel1.Controls.Add(this.BFTB7);
      this.panel1.Controls.Add(this.BFTB6);
      this.panel1.Controls.Add(this.BFTB5);
      this.panel1.Controls.Add(this.BFTB4);
      this.panel1.Controls.Add(this.BFTB3);
      this.panel1.Controls.Add(this.BFTB2);
      this.panel1.Controls.Add(this.BFTB1);
      this.panel1.Controls.Add(this.TFCB10);
      this.panel1.Controls.Add(this.TFCB9);
      this.panel1.Controls.Add(this.TFCB8);
      this.panel1.Controls.Add(this.TFCB7);
      this.panel1.Controls.Add(this.TFCB6);
      this.panel1.Controls.Add(this.TFCB5);
      this.panel1.Controls.Add(this.TFCB4);
      this.panel1.Controls.Add(this.TFCB3);
      this.panel1.Controls.Add(this.BFLabel10);
      this.panel1.Controls.Add(this.BFLabel9);
      this.panel1.Controls.Add(this.BFLabel8);
      this.panel1.Controls.Add(this.BFLabel7);
      this.panel1.Controls.Add(this.TFCB2);
      this.panel1.Controls.Add(this.TFCB1);
      this.panel1.Controls.Add(this.BFLabel6);
      this.panel1.Controls.Add(this.BFLabel5);
      this.panel1.Controls.Add(this.BFLabel4);
      this.panel1.Controls.Add(this.BFLabel3);
      this.panel1.Controls.Add(this.BFLabel2);
      this.panel1.Controls.Add(this.BFLabel1);
      this.panel1.Controls.Add(this.DownBtn);
      this.panel1.Controls.Add(this.UpBtn);
      this.panel1.Location = new System.Drawing.Point(422, 36);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(243, 210);
      this.panel1.TabIndex = 6;
      // 
      // BFTB10
      // 
      this.BFTB10.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BFTB10.Location = new System.Drawing.Point(40, 184);
      this.BFTB10.MaxLength = 4;
      this.BFTB10.Name = "BFTB10";
      this.BFTB10.Size = new System.Drawing.Size(34, 19);
      this.BFTB10.TabIndex = 18;
      this.BFTB10.Text = "1";
      this.BFTB10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BFTB10.Visible = false;
      this.BFTB10.TextChanged += new System.EventHandler(this.BFTB1_TextChanged);
      this.BFTB10.KeyPress += new KeyPressEventHandler(BFTB1_KeyPress);
      // 
      // BFTB9
      // 
      this.BFTB9.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BFTB9.Location = new System.Drawing.Point(40, 164);
      this.BFTB9.MaxLength = 4;
      this.BFTB9.Name = "BFTB9";
      this.BFTB9.Size = new System.Drawing.Size(34, 19);
      this.BFTB9.TabIndex = 16;
      this.BFTB9.Text = "1";
      this.BFTB9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BFTB9.Visible = false;
      this.BFTB9.TextChanged += new System.EventHandler(this.BFTB1_TextChanged);
      this.BFTB9.KeyPress += new KeyPressEventHandler(BFTB1_KeyPress);
      // 
      // BFTB8
      // 
      this.BFTB8.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BFTB8.Location = new System.Drawing.Point(40, 144);
      this.BFTB8.MaxLength = 4;
      this.BFTB8.Name = "BFTB8";
      this.BFTB8.Size = new System.Drawing.Size(34, 19);
      this.BFTB8.TabIndex = 14;
      this.BFTB8.Text = "1";
      this.BFTB8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BFTB8.Visible = false;
      this.BFTB8.TextChanged += new System.EventHandler(this.BFTB1_TextChanged);
      this.BFTB8.KeyPress += new KeyPressEventHandler(BFTB1_KeyPress);
      // 
      // BFTB7
      // 
      this.BFTB7.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BFTB7.Location = new System.Drawing.Point(40, 124);
      this.BFTB7.MaxLength = 4;
      this.BFTB7.Name = "BFTB7";
      this.BFTB7.Size = new System.Drawing.Size(34, 19);
      this.BFTB7.TabIndex = 12;
      this.BFTB7.Text = "1";
      this.BFTB7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BFTB7.Visible = false;
      this.BFTB7.TextChanged += new System.EventHandler(this.BFTB1_TextChanged);
      this.BFTB7.KeyPress += new KeyPressEventHandler(BFTB1_KeyPress);
      // 
      // BFTB6
      // 
      this.BFTB6.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BFTB6.Location = new System.Drawing.Point(40, 104);
      this.BFTB6.MaxLength = 4;
      this.BFTB6.Name = "BFTB6";
      this.BFTB6.Size = new System.Drawing.Size(34, 19);
      this.BFTB6.TabIndex = 10;
      this.BFTB6.Text = "1";
      this.BFTB6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BFTB6.Visible = false;
      this.BFTB6.TextChanged += new System.EventHandler(this.BFTB1_TextChanged);
      this.BFTB6.KeyPress += new KeyPressEventHandler(BFTB1_KeyPress);
      // 
      // BFTB5
      // 
      this.BFTB5.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BFTB5.Location = new System.Drawing.Point(40, 84);
      this.BFTB5.MaxLength = 4;
      this.BFTB5.Name = "BFTB5";
      this.BFTB5.Size = new System.Drawing.Size(34, 19);
      this.BFTB5.TabIndex = 8;
      this.BFTB5.Text = "1";
      this.BFTB5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BFTB5.Visible = false;
      this.BFTB5.TextChanged += new System.EventHandler(this.BFTB1_TextChanged);
      this.BFTB5.KeyPress += new KeyPressEventHandler(BFTB1_KeyPress);
      // 
      // BFTB4
      // 
      this.BFTB4.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BFTB4.Location = new System.Drawing.Point(40, 64);
      this.BFTB4.MaxLength = 4;
      this.BFTB4.Name = "BFTB4";
      this.BFTB4.Size = new System.Drawing.Size(34, 19);
      this.BFTB4.TabIndex = 6;
      this.BFTB4.Text = "1";
      this.BFTB4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BFTB4.Visible = false;
      this.BFTB4.TextChanged += new System.EventHandler(this.BFTB1_TextChanged);
      this.BFTB4.KeyPress += new KeyPressEventHandler(BFTB1_KeyPress);
      // 
      // BFTB3
      // 
      this.BFTB3.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BFTB3.Location = new System.Drawing.Point(40, 44);
      this.BFTB3.MaxLength = 4;
      this.BFTB3.Name = "BFTB3";
      this.BFTB3.Size = new System.Drawing.Size(34, 19);
      this.BFTB3.TabIndex = 4;
      this.BFTB3.Text = "1";
      this.BFTB3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BFTB3.Visible = false;
      this.BFTB3.TextChanged += new System.EventHandler(this.BFTB1_TextChanged);
      this.BFTB3.KeyPress += new KeyPressEventHandler(BFTB1_KeyPress);
      // 
      // BFTB2
      // 
      this.BFTB2.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BFTB2.Location = new System.Drawing.Point(40, 24);
      this.BFTB2.MaxLength = 4;
      this.BFTB2.Name = "BFTB2";
      this.BFTB2.Size = new System.Drawing.Size(34, 19);
      this.BFTB2.TabIndex = 2;
      this.BFTB2.Text = "1";
      this.BFTB2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BFTB2.Visible = false;
      this.BFTB2.TextChanged += new System.EventHandler(this.BFTB1_TextChanged);
      this.BFTB2.KeyPress += new KeyPressEventHandler(BFTB1_KeyPress);
      // 
      // BFTB1
      // 
      this.BFTB1.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BFTB1.Location = new System.Drawing.Point(40, 4);
      this.BFTB1.MaxLength = 4;
      this.BFTB1.Name = "BFTB1";
      this.BFTB1.Size = new System.Drawing.Size(34, 19);
      this.BFTB1.TabIndex = 0;
      this.BFTB1.Text = "1";
      this.BFTB1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BFTB1.Visible = false;
      this.BFTB1.TextChanged += new System.EventHandler(this.BFTB1_TextChanged);
      this.BFTB1.KeyPress += new KeyPressEventHandler(BFTB1_KeyPress);
      // 
      // TFCB10
      // 
      this.TFCB10.Cursor = System.Windows.Forms.Cursors.Hand;
      this.TFCB10.FormattingEnabled = true;
      this.TFCB10.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.TFCB10.Location = new System.Drawing.Point(90, 184);
      this.TFCB10.Name = "TFCB10";
      this.TFCB10.Size = new System.Drawing.Size(127, 20);
      this.TFCB10.TabIndex = 19;
      this.TFCB10.Visible = false;
      this.TFCB10.SelectedIndexChanged += new System.EventHandler(this.TFCB1_SelectedIndexChanged);
      this.TFCB10.KeyPress += new KeyPressEventHandler(CB_KeyPress);
      // 
      // TFCB9
      // 
      this.TFCB9.Cursor = System.Windows.Forms.Cursors.Hand;
      this.TFCB9.FormattingEnabled = true;
      this.TFCB9.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.TFCB9.Location = new System.Drawing.Point(90, 164);
      this.TFCB9.Name = "TFCB9";
      this.TFCB9.Size = new System.Drawing.Size(127, 20);
      this.TFCB9.TabIndex = 17;
      this.TFCB9.Visible = false;
      this.TFCB9.SelectedIndexChanged += new System.EventHandler(this.TFCB1_SelectedIndexChanged);
      this.TFCB9.KeyPress += new KeyPressEventHandler(CB_KeyPress);
      // 
      // TFCB8
      // 
      this.TFCB8.Cursor = System.Windows.Forms.Cursors.Hand;
      this.TFCB8.FormattingEnabled = true;
      this.TFCB8.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.TFCB8.Location = new System.Drawing.Point(90, 144);
      this.TFCB8.Name = "TFCB8";
      this.TFCB8.Size = new System.Drawing.Size(127, 20);
      this.TFCB8.TabIndex = 15;
      this.TFCB8.Visible = false;
      this.TFCB8.SelectedIndexChanged += new System.EventHandler(this.TFCB1_SelectedIndexChanged);
      this.TFCB8.KeyPress += new KeyPressEventHandler(CB_KeyPress);
      // 
      // TFCB7
      // 
      this.TFCB7.Cursor = System.Windows.Forms.Cursors.Hand;
      this.TFCB7.FormattingEnabled = true;
      this.TFCB7.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.TFCB7.Location = new System.Drawing.Point(90, 124);
      this.TFCB7.Name = "TFCB7";
      this.TFCB7.Size = new System.Drawing.Size(127, 20);
      this.TFCB7.TabIndex = 13;
      this.TFCB7.Visible = false;
      this.TFCB7.SelectedIndexChanged += new System.EventHandler(this.TFCB1_SelectedIndexChanged);
      this.TFCB7.KeyPress += new KeyPressEventHandler(CB_KeyPress);
      // 
      // TFCB6
      // 
      this.TFCB6.Cursor = System.Windows.Forms.Cursors.Hand;
      this.TFCB6.FormattingEnabled = true;
      this.TFCB6.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.TFCB6.Location = new System.Drawing.Point(90, 104);
      this.TFCB6.Name = "TFCB6";
      this.TFCB6.Size = new System.Drawing.Size(127, 20);
      this.TFCB6.TabIndex = 11;
      this.TFCB6.Visible = false;
      this.TFCB6.SelectedIndexChanged += new System.EventHandler(this.TFCB1_SelectedIndexChanged);
      this.TFCB6.KeyPress += new KeyPressEventHandler(CB_KeyPress);
      // 
      // TFCB5
      // 
      this.TFCB5.Cursor = System.Windows.Forms.Cursors.Hand;
      this.TFCB5.FormattingEnabled = true;
      this.TFCB5.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.TFCB5.Location = new System.Drawing.Point(90, 84);
      this.TFCB5.Name = "TFCB5";
      this.TFCB5.Size = new System.Drawing.Size(127, 20);
      this.TFCB5.TabIndex = 9;
      this.TFCB5.Visible = false;
      this.TFCB5.SelectedIndexChanged += new System.EventHandler(this.TFCB1_SelectedIndexChanged);
      this.TFCB5.KeyPress += new KeyPressEventHandler(CB_KeyPress);
      // 
      // TFCB4
      // 
      this.TFCB4.Cursor = System.Windows.Forms.Cursors.Hand;
      this.TFCB4.FormattingEnabled = true;
      this.TFCB4.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.TFCB4.Location = new System.Drawing.Point(90, 64);
      this.TFCB4.Name = "TFCB4";
      this.TFCB4.Size = new System.Drawing.Size(127, 20);
      this.TFCB4.TabIndex = 7;
      this.TFCB4.Visible = false;
      this.TFCB4.SelectedIndexChanged += new System.EventHandler(this.TFCB1_SelectedIndexChanged);
      this.TFCB4.KeyPress += new KeyPressEventHandler(CB_KeyPress);
      // 
      // TFCB3
      // 
      this.TFCB3.Cursor = System.Windows.Forms.Cursors.Hand;
      this.TFCB3.FormattingEnabled = true;
      this.TFCB3.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.TFCB3.Location = new System.Drawing.Point(90, 44);
      this.TFCB3.Name = "TFCB3";
      this.TFCB3.Size = new System.Drawing.Size(127, 20);
      this.TFCB3.TabIndex = 5;
      this.TFCB3.Visible = false;
      this.TFCB3.SelectedIndexChanged += new System.EventHandler(this.TFCB1_SelectedIndexChanged);
      this.TFCB3.KeyPress += new KeyPressEventHandler(CB_KeyPress);
      // 
      // BFLabel10
      // 
      this.BFLabel10.AutoSize = true;
      this.BFLabel10.Location = new System.Drawing.Point(10, 190);
      this.BFLabel10.Name = "BFLabel10";
      this.BFLabel10.Size = new System.Drawing.Size(17, 12);
      this.BFLabel10.TabIndex = 34;
      this.BFLabel10.Text = "10";
      this.BFLabel10.Visible = false;
      // 
      // BFLabel9
      // 
      this.BFLabel9.AutoSize = true;
      this.BFLabel9.Location = new System.Drawing.Point(10, 170);
      this.BFLabel9.Name = "BFLabel9";
      this.BFLabel9.Size = new System.Drawing.Size(11, 12);
      this.BFLabel9.TabIndex = 33;
      this.BFLabel9.Text = "9";
      this.BFLabel9.Visible = false;
      // 
      // BFLabel8
      // 
      this.BFLabel8.AutoSize = true;
      this.BFLabel8.Location = new System.Drawing.Point(10, 150);
      this.BFLabel8.Name = "BFLabel8";
      this.BFLabel8.Size = new System.Drawing.Size(11, 12);
      this.BFLabel8.TabIndex = 32;
      this.BFLabel8.Text = "8";
      this.BFLabel8.Visible = false;
      // 
      // BFLabel7
      // 
      this.BFLabel7.AutoSize = true;
      this.BFLabel7.Location = new System.Drawing.Point(10, 130);
      this.BFLabel7.Name = "BFLabel7";
      this.BFLabel7.Size = new System.Drawing.Size(11, 12);
      this.BFLabel7.TabIndex = 31;
      this.BFLabel7.Text = "7";
      this.BFLabel7.Visible = false;
      // 
      // TFCB2
      // 
      this.TFCB2.Cursor = System.Windows.Forms.Cursors.Hand;
      this.TFCB2.FormattingEnabled = true;
      this.TFCB2.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.TFCB2.Location = new System.Drawing.Point(90, 24);
      this.TFCB2.Name = "TFCB2";
      this.TFCB2.Size = new System.Drawing.Size(127, 20);
      this.TFCB2.TabIndex = 3;
      this.TFCB2.Visible = false;
      this.TFCB2.SelectedIndexChanged += new System.EventHandler(this.TFCB1_SelectedIndexChanged);
      this.TFCB2.KeyPress += new KeyPressEventHandler(CB_KeyPress);
      // 
      // TFCB1
      // 
      this.TFCB1.Cursor = System.Windows.Forms.Cursors.Hand;
      this.TFCB1.FormattingEnabled = true;
      this.TFCB1.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.TFCB1.Location = new System.Drawing.Point(90, 4);
      this.TFCB1.Name = "TFCB1";
      this.TFCB1.Size = new System.Drawing.Size(127, 20);
      this.TFCB1.TabIndex = 1;
      this.TFCB1.Visible = false;
      this.TFCB1.SelectedIndexChanged += new System.EventHandler(this.TFCB1_SelectedIndexChanged);
      this.TFCB1.KeyPress += new KeyPressEventHandler(CB_KeyPress);
      // 
      // BFLabel6
      // 
      this.BFLabel6.AutoSize = true;
      this.BFLabel6.Location = new System.Drawing.Point(10, 110);
      this.BFLabel6.Name = "BFLabel6";
      this.BFLabel6.Size = new System.Drawing.Size(11, 12);
      this.BFLabel6.TabIndex = 28;
      this.BFLabel6.Text = "6";
      this.BFLabel6.Visible = false;
      // 
      // BFLabel5
      // 
      this.BFLabel5.AutoSize = true;
      this.BFLabel5.Location = new System.Drawing.Point(10, 90);
      this.BFLabel5.Name = "BFLabel5";
      this.BFLabel5.Size = new System.Drawing.Size(11, 12);
      this.BFLabel5.TabIndex = 27;
      this.BFLabel5.Text = "5";
      this.BFLabel5.Visible = false;
      // 
      // BFLabel4
      // 
      this.BFLabel4.AutoSize = true;
      this.BFLabel4.Location = new System.Drawing.Point(10, 70);
      this.BFLabel4.Name = "BFLabel4";
      this.BFLabel4.Size = new System.Drawing.Size(11, 12);
      this.BFLabel4.TabIndex = 26;
      this.BFLabel4.Text = "4";
      this.BFLabel4.Visible = false;
      // 
      // BFLabel3
      // 
      this.BFLabel3.AutoSize = true;
      this.BFLabel3.Location = new System.Drawing.Point(10, 50);
      this.BFLabel3.Name = "BFLabel3";
      this.BFLabel3.Size = new System.Drawing.Size(11, 12);
      this.BFLabel3.TabIndex = 25;
      this.BFLabel3.Text = "3";
      this.BFLabel3.Visible = false;
      // 
      // BFLabel2
      // 
      this.BFLabel2.AutoSize = true;
      this.BFLabel2.Location = new System.Drawing.Point(10, 30);
      this.BFLabel2.Name = "BFLabel2";
      this.BFLabel2.Size = new System.Drawing.Size(11, 12);
      this.BFLabel2.TabIndex = 24;
      this.BFLabel2.Text = "2";
      this.BFLabel2.Visible = false;
      // 
      // BFLabel1
      // 
      this.BFLabel1.AutoSize = true;
      this.BFLabel1.Location = new System.Drawing.Point(10, 10);
      this.BFLabel1.Name = "BFLabel1";
      this.BFLabel1.Size = new System.Drawing.Size(11, 12);
      this.BFLabel1.TabIndex = 23;
      this.BFLabel1.Text = "1";
      this.BFLabel1.Visible = false;
      // 
      // DownBtn
      // 
      this.DownBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.DownBtn.Enabled = false;
      this.DownBtn.Location = new System.Drawing.Point(218, 185);
      this.DownBtn.Name = "DownBtn";
      this.DownBtn.Size = new System.Drawing.Size(20, 20);
      this.DownBtn.TabIndex = 26;
      this.DownBtn.TabStop = false;
      this.DownBtn.Text = "▼";
      this.DownBtn.UseVisualStyleBackColor = true;
      this.DownBtn.Click += new System.EventHandler(this.DownBtn_Click);
      // 
      // UpBtn
      // 
      this.UpBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.UpBtn.Enabled = false;
      this.UpBtn.Location = new System.Drawing.Point(218, 3);
      this.UpBtn.Name = "UpBtn";
      this.UpBtn.Size = new System.Drawing.Size(20, 20);
      this.UpBtn.TabIndex = 25;
      this.UpBtn.TabStop = false;
      this.UpBtn.Text = "▲";
      this.UpBtn.UseVisualStyleBackColor = true;
      this.UpBtn.Click += new System.EventHandler(this.UpBtn_Click);
      // 
      // 取消Btn
      // 
      this.取消Btn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.取消Btn.Location = new System.Drawing.Point(100, 229);
      this.取消Btn.Name = "取消Btn";
      this.取消Btn.Size = new System.Drawing.Size(50, 20);
      this.取消Btn.TabIndex = 8;
      this.取消Btn.Text = "取消";
      this.取消Btn.UseVisualStyleBackColor = true;
      this.取消Btn.Click += new System.EventHandler(this.取消Btn_Click);
      // 
      // 保存Btn
      // 
      this.保存Btn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.保存Btn.Location = new System.Drawing.Point(6, 229);
      this.保存Btn.Name = "保存Btn";
      this.保存Btn.Size = new System.Drawing.Size(50, 20);
      this.保存Btn.TabIndex = 7;
      this.保存Btn.Text = "保存";
      this.保存Btn.UseVisualStyleBackColor = true;
      this.保存Btn.Click += new System.EventHandler(this.保存Btn_Click);
      // 
      // BhtFldTB
      // 
      this.BhtFldTB.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BhtFldTB.Location = new System.Drawing.Point(310, 176);
      this.BhtFldTB.MaxLength = 2;
      this.BhtFldTB.Name = "BhtFldTB";
      this.BhtFldTB.Size = new System.Drawing.Size(40, 19);
      this.BhtFldTB.TabIndex = 5;
      this.BhtFldTB.Text = "1";
      this.BhtFldTB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BhtFldTB.TextChanged += new System.EventHandler(this.BhtFldTB_TextChanged);
      this.BhtFldTB.KeyPress += new KeyPressEventHandler(BhtFldTB_KeyPress);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(251, 180);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(54, 12);
      this.label4.TabIndex = 37;
      this.label4.Text = "ﾌｨｰﾙﾄﾞ数";
      // 
      // BhtFileTB
      // 
      this.BhtFileTB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.BhtFileTB.CharacterCasing = CharacterCasing.Upper;
      this.BhtFileTB.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, FontStyle.Regular,GraphicsUnit.Point, ((byte)(128)));
      this.BhtFileTB.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.BhtFileTB.Location = new System.Drawing.Point(100, 176);
      this.BhtFileTB.MaxLength = 12;
      this.BhtFileTB.Name = "BhtFileTB";
      this.BhtFileTB.Size = new System.Drawing.Size(120, 19);
      this.BhtFileTB.TabIndex = 4;
      this.BhtFileTB.TextChanged += new System.EventHandler(this.BhtFileTB_TextChanged);
      this.BhtFileTB.KeyPress += new KeyPressEventHandler(BhtFileTB_KeyPress);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(4, 180);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(68, 12);
      this.label3.TabIndex = 36;
      this.label3.Text = "BHTﾌｧｲﾙ名";
      // 
      // DbTableFldLB
      // 
      this.DbTableFldLB.BackColor = System.Drawing.Color.LightBlue;
      this.DbTableFldLB.Location = new System.Drawing.Point(500, 9);
      this.DbTableFldLB.Name = "DbTableFldLB";
      this.DbTableFldLB.Size = new System.Drawing.Size(163, 24);
      this.DbTableFldLB.TabIndex = 40;
      this.DbTableFldLB.Text = "Access";
      this.DbTableFldLB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // BFieldLabel
      // 
      this.BFieldLabel.BackColor = System.Drawing.Color.LightBlue;
      this.BFieldLabel.Location = new System.Drawing.Point(422, 9);
      this.BFieldLabel.Name = "BFieldLabel";
      this.BFieldLabel.Size = new System.Drawing.Size(80, 24);
      this.BFieldLabel.TabIndex = 39;
      this.BFieldLabel.Text = "  フィールド\r\n No      桁数";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(4, 8);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(77, 12);
      this.label5.TabIndex = 42;
      this.label5.Text = "送信ﾃﾞｰﾀ形式";
      // 
      // 送信ﾃﾞｰﾀ形式CB
      // 
      this.送信ﾃﾞｰﾀ形式CB.BackColor = System.Drawing.Color.White;
      this.送信ﾃﾞｰﾀ形式CB.Font = new System.Drawing.Font("MS UI Gothic", 9F, FontStyle.Regular,GraphicsUnit.Point, ((byte)(128)));
      this.送信ﾃﾞｰﾀ形式CB.FormattingEnabled = true;
      this.送信ﾃﾞｰﾀ形式CB.Items.AddRange(new Object[] {
            "固定長ﾃｷｽﾄﾌｧｲﾙ",
            "ｶﾝﾏ区切りﾃｷｽﾄﾌｧｲﾙ",
            "ｶﾝﾏ区切り（引用符\"で括る）",
            "Access テーブル(.mdb)",
            "Excel シート(.xls)"});
      this.送信ﾃﾞｰﾀ形式CB.Location = new System.Drawing.Point(100, 4);
      this.送信ﾃﾞｰﾀ形式CB.Name = "送信ﾃﾞｰﾀ形式CB";
      this.送信ﾃﾞｰﾀ形式CB.Size = new System.Drawing.Size(146, 20);
      this.送信ﾃﾞｰﾀ形式CB.TabIndex = 0;
      this.送信ﾃﾞｰﾀ形式CB.SelectedIndexChanged += new System.EventHandler(this.送信ﾃﾞｰﾀ形式CB_SelectedIndexChanged);
      this.送信ﾃﾞｰﾀ形式CB.KeyPress += new KeyPressEventHandler(CB_KeyPress);
      // 
      // 送信ﾃﾞｰﾀ参照Btn
      // 
      this.送信ﾃﾞｰﾀ参照Btn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.送信ﾃﾞｰﾀ参照Btn.Location = new System.Drawing.Point(360, 28);
      this.送信ﾃﾞｰﾀ参照Btn.Name = "送信ﾃﾞｰﾀ参照Btn";
      this.送信ﾃﾞｰﾀ参照Btn.Size = new System.Drawing.Size(40, 21);
      this.送信ﾃﾞｰﾀ参照Btn.TabIndex = 2;
      this.送信ﾃﾞｰﾀ参照Btn.Text = "参照";
      this.送信ﾃﾞｰﾀ参照Btn.UseVisualStyleBackColor = true;
      this.送信ﾃﾞｰﾀ参照Btn.Click += new System.EventHandler(this.送信ﾃﾞｰﾀ参照Btn_Click);
      // 
      // 送信ﾃﾞｰﾀTB
      // 
      this.送信ﾃﾞｰﾀTB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.送信ﾃﾞｰﾀTB.Location = new System.Drawing.Point(100, 28);
      this.送信ﾃﾞｰﾀTB.Name = "送信ﾃﾞｰﾀTB";
      this.送信ﾃﾞｰﾀTB.Size = new System.Drawing.Size(244, 19);
      this.送信ﾃﾞｰﾀTB.TabIndex = 1;
      this.送信ﾃﾞｰﾀTB.TextChanged += new System.EventHandler(this.送信ﾃﾞｰﾀTB_TextChanged);
      this.送信ﾃﾞｰﾀTB.KeyUp += new KeyEventHandler(送信ﾃﾞｰﾀTB_KeyUp);
      // 
      // 送信ﾃﾞｰﾀLB
      // 
      this.送信ﾃﾞｰﾀLB.AutoSize = true;
      this.送信ﾃﾞｰﾀLB.Location = new System.Drawing.Point(4, 32);
      this.送信ﾃﾞｰﾀLB.Name = "送信ﾃﾞｰﾀLB";
      this.送信ﾃﾞｰﾀLB.Size = new System.Drawing.Size(63, 12);
      this.送信ﾃﾞｰﾀLB.TabIndex = 44;
      this.送信ﾃﾞｰﾀLB.Text = "送信ファイル";
      // 
      // ﾃｰﾌﾞﾙﾘｽﾄPN
      // 
      this.ﾃｰﾌﾞﾙﾘｽﾄPN.Controls.Add(this.ﾃﾞｰﾀｿｰｽLB);
      this.ﾃｰﾌﾞﾙﾘｽﾄPN.Controls.Add(this.TableLB);
      this.ﾃｰﾌﾞﾙﾘｽﾄPN.Location = new System.Drawing.Point(4, 54);
      this.ﾃｰﾌﾞﾙﾘｽﾄPN.Name = "ﾃｰﾌﾞﾙﾘｽﾄPN";
      this.ﾃｰﾌﾞﾙﾘｽﾄPN.Size = new System.Drawing.Size(396, 96);
      this.ﾃｰﾌﾞﾙﾘｽﾄPN.TabIndex = 3;
      this.ﾃｰﾌﾞﾙﾘｽﾄPN.Visible = false;
      // 
      // ﾃﾞｰﾀｿｰｽLB
      // 
      this.ﾃﾞｰﾀｿｰｽLB.AutoSize = true;
      this.ﾃﾞｰﾀｿｰｽLB.Location = new System.Drawing.Point(0, 4);
      this.ﾃﾞｰﾀｿｰｽLB.Name = "ﾃﾞｰﾀｿｰｽLB";
      this.ﾃﾞｰﾀｿｰｽLB.Size = new System.Drawing.Size(86, 12);
      this.ﾃﾞｰﾀｿｰｽLB.TabIndex = 39;
      this.ﾃﾞｰﾀｿｰｽLB.Text = "送信ﾃﾞｰﾀﾃｰﾌﾞﾙ";
      // 
      // TableLB
      // 
      this.TableLB.FormattingEnabled = true;
      this.TableLB.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.TableLB.ItemHeight = 12;
      this.TableLB.Location = new System.Drawing.Point(96, 0);
      this.TableLB.MultiColumn = true;
      this.TableLB.Name = "TableLB";
      this.TableLB.ScrollAlwaysVisible = true;
      this.TableLB.Size = new System.Drawing.Size(297, 88);
      this.TableLB.TabIndex = 0;
      this.TableLB.SelectedIndexChanged += new System.EventHandler(this.TableLB_SelectedIndexChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, FontStyle.Regular,GraphicsUnit.Point, ((byte)(128)));
      this.label1.Location = new System.Drawing.Point(2, 204);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(139, 19);
      this.label1.TabIndex = 45;
      this.label1.Text = "設定ファイル名=";
      // 
      // 設定ﾌｧｲﾙ
      // 
      this.設定ﾌｧｲﾙ.AutoSize = true;
      this.設定ﾌｧｲﾙ.Font = new System.Drawing.Font("ＭＳ ゴシック", 14.25F, FontStyle.Regular,GraphicsUnit.Point, ((byte)(128)));
      this.設定ﾌｧｲﾙ.Location = new System.Drawing.Point(149, 204);
      this.設定ﾌｧｲﾙ.Name = "設定ﾌｧｲﾙ";
      this.設定ﾌｧｲﾙ.Size = new System.Drawing.Size(89, 19);
      this.設定ﾌｧｲﾙ.TabIndex = 46;
      this.設定ﾌｧｲﾙ.Text = "********";
      // 
      // 送信情報設定
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.GreenYellow;
      this.ClientSize = new System.Drawing.Size(677, 258);
      this.Controls.Add(this.設定ﾌｧｲﾙ);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.送信ﾃﾞｰﾀ参照Btn);
      this.Controls.Add(this.送信ﾃﾞｰﾀTB);
      this.Controls.Add(this.送信ﾃﾞｰﾀLB);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.送信ﾃﾞｰﾀ形式CB);
      this.Controls.Add(this.DbTableFldLB);
      this.Controls.Add(this.BFieldLabel);
      this.Controls.Add(this.BhtFldTB);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.BhtFileTB);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.取消Btn);
      this.Controls.Add(this.保存Btn);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.ﾃｰﾌﾞﾙﾘｽﾄPN);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "送信情報設定";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "送信情報設定";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.送信情報設定_FormClosing);
      this.Load += new System.EventHandler(this.送信情報設定_Load);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ﾃｰﾌﾞﾙﾘｽﾄPN.ResumeLayout(false);
      this.ﾃｰﾌﾞﾙﾘｽﾄPN.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// Runs once before the dialog is shown. It fills the row arrays, copies SetDat into the
    /// controls and draws the rows.
    /// </summary>
    private void 送信情報設定_Load(object sender, EventArgs e)
    {
      // Keeps the format combo and text handlers from acting while the stored settings are loaded
      // into the controls.
      SetFlag = true;
      // ﾊﾟﾈﾙに配置したLabel,TextBox,ComboBoxを配列に格納
      BFLabel[0] = BFLabel1;
      BFLabel[1] = BFLabel2;
      BFLabel[2] = BFLabel3;
      BFLabel[3] = BFLabel4;
      BFLabel[4] = BFLabel5;
      BFLabel[5] = BFLabel6;
      BFLabel[6] = BFLabel7;
      BFLabel[7] = BFLabel8;
      BFLabel[8] = BFLabel9;
      BFLabel[9] = BFLabel10;
      BFTB[0] = BFTB1;
      BFTB[1] = BFTB2;
      BFTB[2] = BFTB3;
      BFTB[3] = BFTB4;
      BFTB[4] = BFTB5;
      BFTB[5] = BFTB6;
      BFTB[6] = BFTB7;
      BFTB[7] = BFTB8;
      BFTB[8] = BFTB9;
      BFTB[9] = BFTB10;
      TFCB[0] = TFCB1;
      TFCB[1] = TFCB2;
      TFCB[2] = TFCB3;
      TFCB[3] = TFCB4;
      TFCB[4] = TFCB5;
      TFCB[5] = TFCB6;
      TFCB[6] = TFCB7;
      TFCB[7] = TFCB8;
      TFCB[8] = TFCB9;
      TFCB[9] = TFCB10;

      int tmp;
      string fext;
      tmp = SetDat.DatType;
      // Indexes 0 to 4 follow the order of the items in 送信ﾃﾞｰﾀ形式CB. Any other value makes the
      // format come from the source extension, and the source input is then locked.
      if ( tmp >= 0 && tmp <= 4 )
        送信ﾃﾞｰﾀ形式CB.SelectedIndex = tmp;
      else {
        // For example, a stored source ending in ".XLSX" lowers to ".xlsx" and selects the Excel
        // item, while an unknown extension falls back to fixed-length text.
        fext = Path.GetExtension(SetDat.DatSouce).ToLower();
        if ( fext.Equals(".mdb") || fext.Equals(".accdb") ) 
          送信ﾃﾞｰﾀ形式CB.SelectedIndex = 3;
        else if ( fext.Equals(".xls") || fext.Equals(".xlsx") )
          送信ﾃﾞｰﾀ形式CB.SelectedIndex = 4;
        else
          送信ﾃﾞｰﾀ形式CB.SelectedIndex = 0;
        // Locking the text box and the browse button leaves the stored source unchangeable in this
        // dialog.
        送信ﾃﾞｰﾀTB.Enabled = false;
        送信ﾃﾞｰﾀ参照Btn.Enabled =false;
      }
      // Filled while SetFlag is set, so 送信ﾃﾞｰﾀTB_TextChanged does not mark a change.
      送信ﾃﾞｰﾀTB.Text = SetDat.DatSouce;
      // The settings file name is the target name with its extension replaced by ".flda", so
      // "DATA.TXT" shows as "DATA.flda".
      if ( SetDat.BhtFName != "" ) {
        sb.Clear();
        sb.Append(Path.GetFileNameWithoutExtension(SetDat.BhtFName));
        sb.Append(".flda");
        設定ﾌｧｲﾙ.Text = sb.ToString();
      }
      else
        設定ﾌｧｲﾙ.Text = "";
      // BhtFileTB_TextChanged and BhtFldTB_TextChanged skip this assignment and the next because
      // SetFlag is still set.
      BhtFileTB.Text = SetDat.BhtFName;
      BhtFldTB.Text = SetDat.BhtFldCount.ToString();
      TopFld = 0;
      // For an Access or Excel source this connects and reads the table list. ﾃｰﾌﾞﾙﾘｽLB表示 sets
      // SetFlag back to false once it connects and finds tables, so the row updates that follow in
      // DspBhtFld then run with the change handlers active.
      DspData();                  // Dataを画面に表示
      SetFlag = false;
      // Cleared last, because filling the controls above may have set it.
      変更 = false;
    }

    /// <summary>
    /// Also runs for Close from 取消Btn and after a successful save, where 変更 is already false.
    /// </summary>
    private void 送信情報設定_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Asks only when something changed after loading; answering No keeps the dialog open.
      if ( 変更 ) 
        if ( MessageBox.Show("変更しました。保存しないで終了しますか？",
                              Text, MessageBoxButtons.YesNo,
                              MessageBoxIcon.Question) == DialogResult.No )
          e.Cancel = true;
    }

    private void 取消Btn_Click(object sender, EventArgs e)
    {
      // Close runs 送信情報設定_FormClosing, which asks for confirmation when 変更 is set.
      Close();
    }

    /// <summary>
    /// The checks run in this order: source present, a text source not listed in ErrExt, an Access
    /// or Excel extension with a readable table, target name present, target extension allowed, and
    /// field count present and numeric. The first failure shows a message, focuses its control and
    /// leaves the dialog open.
    /// </summary>
    private void 保存Btn_Click(object sender, EventArgs e)
    {
      string fext, fpathname;

//    送信ﾃﾞｰﾀTBは空白？
      if ( string.IsNullOrEmpty(送信ﾃﾞｰﾀTB.Text) ) {
        sb.Clear();
        // Indexes above 2 are Access and Excel, whose source is called a data source rather than a
        // file.
        if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex > 2 )
          sb.Append("送信ﾃﾞｰﾀｿｰｽを入力してください");
        else
          sb.Append("送信ﾃﾞｰﾀﾌｧｲﾙを入力してください");
        MessageBox.Show(sb.ToString(), 
                        Text, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
        送信ﾃﾞｰﾀTB.Focus();
      }
      else {
        // ErrExt check example: ".TXT" lowers to ".txt", pads to ".txt  " and is not found, so it
        // passes. ".xlsx" pads to ".xlsx " and is found, so it is refused for the three text
        // formats.
        fext =Path.GetExtension(送信ﾃﾞｰﾀTB.Text).ToLower();
//      送信ﾃﾞｰﾀﾌｧｲﾙ拡張子誤　エラー
        if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex < 3 &&
             ErrExt.IndexOf(fext.PadRight(6)) >= 0 ) {
          MessageBox.Show("送信できないファイルです",
                          Text, MessageBoxButtons.OK,
                          MessageBoxIcon.Warning);
          送信ﾃﾞｰﾀTB.Focus();
        }
        else {
//        Access使用で .mdbではない エラー
          if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 3) {
            if ( !fext.Equals(".mdb")  &&  !fext.Equals(".accdb") ) {
              MessageBox.Show("Accessファイルを指定してください",
                              Text, MessageBoxButtons.OK,
                              MessageBoxIcon.Warning);
              送信ﾃﾞｰﾀTB.Focus();
              return;
            }
            // Reconnects and reloads the table list, so a source or table that cannot be read
            // blocks saving.
            if ( !ﾃｰﾌﾞﾙﾘｽLB表示() ) {
              return;
            }
          }

//        Excel使用で .xlsではない エラー
          if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 4)  {
            if ( !fext.Equals(".xls")  &&  !fext.Equals(".xlsx") ) {
              MessageBox.Show("Excelファイルを指定してください",
                              Text, MessageBoxButtons.OK,
                              MessageBoxIcon.Warning);
              送信ﾃﾞｰﾀTB.Focus();
              return;
            }
            // As for Access, the workbook is reopened and its sheet list and columns are reloaded
            // before saving.
            if ( !ﾃｰﾌﾞﾙﾘｽLB表示() ) {
              return;
            }
          }

//        BHTﾌｧｲﾙ名はからエラー          
          if ( string.IsNullOrEmpty(BhtFileTB.Text) ) { 
            MessageBox.Show("BHTファイル名を入力してください",
                            Text, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
            BhtFileTB.Focus();
          }
          else {
            // The target extension is checked against ErrBhtExt. "OUT.JPG" gives ".jpg", which is
            // found and refused, while "OUT.DAT" gives ".dat" and passes.
            fext = Path.GetExtension(BhtFileTB.Text).ToLower();
//          BHTファイル拡張子誤　エラー
            if ( ErrBhtExt.IndexOf(fext.PadRight(4)) >= 0 ) {
              sb.Clear();
              sb.Append("BHTファイル名の拡張子に ");
              sb.Append(fext);
              sb.Append(" は使用できません");
              MessageBox.Show(sb.ToString(),
                              Text, MessageBoxButtons.OK,
                              MessageBoxIcon.Warning);
              BhtFileTB.Focus();
            }
//          BHTﾌｨｰﾙﾄﾞ数が空白エラー
            else if ( string.IsNullOrEmpty(BhtFldTB.Text) ) { 
              MessageBox.Show("フィールド数を入力してください",
                              Text, MessageBoxButtons.OK,
                              MessageBoxIcon.Warning);
              BhtFldTB.Focus();
            }
            else {
              // The source and target names are assigned before the count is parsed, so they stay
              // assigned in SetDat even when the parse fails.
              SetDat.DatSouce = 送信ﾃﾞｰﾀTB.Text;
              SetDat.BhtFName = BhtFileTB.Text;
              try {
                // Any text that does not parse as a number aborts the save before anything is
                // written.
                SetDat.BhtFldCount = Convert.ToInt32(BhtFldTB.Text);
              } 
              catch ( Exception ){
                MessageBox.Show("フィールド数を再入力してください",
                                Text, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                BhtFldTB.Focus();
                return;
              }
              sb.Clear();
              // The settings file is written next to the source file, named after the target file
              // with the ".flda" extension.
              sb.Append(Path.GetDirectoryName(送信ﾃﾞｰﾀTB.Text));
              sb.Append("\\");
              sb.Append(Path.GetFileNameWithoutExtension(SetDat.BhtFName));
              sb.Append(".flda");
              // With source C:\data\in.csv and target OUT.DAT, this gives C:\data\OUT.flda.
              fpathname = sb.ToString();
              // The dialog closes only when Save reports success; on failure it stays open with 変更
              // still set.
              if ( SetDat.Save(fpathname) ) {              
                変更 = false;
                Close();
              }
            }
          }
        }
      }
    }

//  ComboBoxのキー入力をキャンセル
    private void CB_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Setting '\0' drops the key, so the combo can only be changed by choosing from the list.
      e.KeyChar = '\0';
    }

//  データーベースファイルに接続する
    private bool ConnectDataBase()
    {
      // Index 3 requires an Access extension, and every other index is taken as Excel. On true,
      // dbcn is open and the caller must close it.
      string fext;

//    DB fileは存在するか？
      if ( !File.Exists(送信ﾃﾞｰﾀTB.Text) ) {
        sb.Clear();
        sb.Append(送信ﾃﾞｰﾀTB.Text);
        sb.Append("\r\nファイルが存在しません");
        MessageBox.Show(sb.ToString(), Text, 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        送信ﾃﾞｰﾀTB.Focus();
        return false;
      }
      fext =Path.GetExtension(送信ﾃﾞｰﾀTB.Text).ToLower();
      if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 3 ) {
        if ( !fext.Equals(".mdb")  &&  !fext.Equals(".accdb") ) {
          MessageBox.Show("Accessファイルを指定してください",
                          Text, MessageBoxButtons.OK,
                          MessageBoxIcon.Warning);
          送信ﾃﾞｰﾀTB.Focus();
          return false;
        }
      } 
      else {
        if ( !fext.Equals(".xls")  &&  !fext.Equals(".xlsx") ) {
          MessageBox.Show("Excelファイルを指定してください",
                          Text, MessageBoxButtons.OK,
                          MessageBoxIcon.Warning);
          送信ﾃﾞｰﾀTB.Focus();
          return false;
        }
     }

//    接続を開く
      try {
        // dbcn is reused for every source, so any earlier connection is closed before the
        // connection string is replaced.
        if ( dbcn.State != ConnectionState.Closed )
          dbcn.Close();
        sb.Clear();
        // .mdb and .xls open with the Jet 4.0 provider; .accdb and .xlsx need the ACE 12.0
        // provider.
        if ( fext.Equals(".mdb") || fext.Equals(".xls") )
          sb.Append("Provider=Microsoft.Jet.OLEDB.4.0");
        else
          sb.Append("Provider=Microsoft.ACE.OLEDB.12.0");
        sb.Append(";Password=\"\"");
        sb.Append(";User ID=Admin");
        // Excel workbooks need the "Excel 8.0" extended property; Access files take an empty one.
        if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 4 )
          sb.Append(";Extended Properties=Excel 8.0");
        else
          sb.Append(";Extended Properties=\"\"");
        sb.Append(";Data Source=");
        sb.Append(送信ﾃﾞｰﾀTB.Text);
        // Share Deny None opens the file without locking other programs out of it.
        sb.Append(";Mode=ReadWrite|Share Deny None;Persist Security Info=False");
        dbcn.ConnectionString = sb.ToString();
        dbcn.Open();
      }

//    接続に失敗した
      catch ( Exception ){
        // The message names the provider picked by the same extension test as above; the exception
        // itself is not shown.
        sb.Clear();
        sb.Append("ﾃﾞｰﾀｿｰｽへの接続ｴﾗｰ\r\n\r\n");
        if ( fext.Equals(".mdb") || fext.Equals(".xls") )
          sb.Append("Microsoft Jet.OLEDB.4.0 Provider");
        else
          sb.Append("Microsoft ACE.OLEDB.12.0 Provider");
        sb.Append("\r\nによる接続ができません。");
        MessageBox.Show(sb.ToString(), "ﾃﾞ-ﾀｿｰｽ接続ｴﾗｰ",
                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return false;
      }
//    接続成功
      return true;
    }

//  ﾘｽﾄを初期化
    private void InitTableList()
    {
      // Clears under SetFlag so that emptying TableLB and the combos does not run their selection
      // handlers. SetFlag is left false on return, whatever it was before.
      int i;
      SetFlag = true;           // setting中
      SetDat.TableName = "";    // 送信ﾃｰﾌﾞﾙ名
      TableLB.Items.Clear();    // 送信ﾃｰﾌﾞﾙﾘｽﾄ
      for ( i=0; i<10; i++) {
        TFCB[i].SelectedIndex = -1; // 送信ﾃｰﾌﾞﾙﾌｨｰﾙﾄﾞ名
        TFCB[i].Items.Clear();
      }
      // Resets the mapping so that field i takes column i, for all 30 fields.
      for ( i=0; i<30; i++) {   // ﾃｰﾌﾞﾙﾌｨｰﾙﾄﾞNo
        SetDat.TableFld[i] = (short)i;
      }
      SetFlag = false;               // setting中
    }

//  送信ﾃｰﾌﾞﾙﾌｨｰﾙﾄﾞ名 読み取り
    private bool GetTableField()
    {
      // Only the reader's column count and names are used; no rows are read. It fills TFCB for
      // TableFld entries 0 to 9 whatever TopFld is, and a later DspBhtFld selects each combo for
      // field TopFld+row.
      int i, j, fldcnt;
      OleDbDataReader dr = null;

      // Precondition: a table is selected and dbcn is open. The caller closes the connection.
      SetDat.TableName = TableLB.SelectedItem.ToString();    // 送信ﾃｰﾌﾞﾙ名
      sb.Clear();
      sb.Append("SELECT * FROM ");
      // The brackets keep a name with spaces, or a sheet name ending in "$", usable in the SQL
      // text, e.g. SELECT * FROM [Sheet1$].
      sb.AppendFormat("[{0}]", SetDat.TableName);
      OleDbCommand cmds = new OleDbCommand(sb.ToString(), dbcn);
      try {
        dr = cmds.ExecuteReader();
      }
//    テーブルが読めない
      catch ( Exception ){
        sb.Clear();
        if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 4 ) 
          sb.Append("Excrlシート ");
        else
          sb.Append("Accessテーブル ");
        sb.Append(SetDat.TableName);
        sb.Append("\r\nを読み取れません!!");
        MessageBox.Show(sb.ToString(), Text,
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      fldcnt = dr.FieldCount;
      SetFlag = true;               // setting中
      for ( i=0; i<10; i++) {
        TFCB[i].Items.Clear();
        // Item 0 means "ignore this data", so combo index = TableFld + 1 and a TableFld of -1
        // selects item 0.
        TFCB[i].Items.Add("ﾃﾞｰﾀを無視する");
        for( j=0; j<fldcnt; j++) {
          TFCB[i].Items.Add(dr.GetName(j));
        }
        // A column index past the end of a narrower table is pulled back to the last column; with
        // 5 columns, 7 becomes 4.
        if ( SetDat.TableFld[i] >= fldcnt )
          SetDat.TableFld[i] = (short)(fldcnt-1);
        TFCB[i].SelectedIndex = SetDat.TableFld[i]+1;   // ﾌｨｰﾙﾄﾞ名
      }
      SetFlag = false;               // setting中
      // The reader is closed here so that the caller can close dbcn afterwards.
      dr.Close();
      // Set even during Load, which clears 変更 afterwards.
      変更 = true;
      return true;
    }

//  送信ﾃｰﾌﾞﾙﾘｽﾄを表示
    private bool ﾃｰﾌﾞﾙﾘｽLB表示()
    {
      // Returns false without touching TableLB when the file is missing, has the wrong extension
      // or cannot be opened. Otherwise the result is that of GetTableField for the table it
      // selects.
      if ( !ConnectDataBase() ) {
        return false;
      }

//   送信ﾃｰﾌﾞﾙﾘｽﾄを消去
     TableLB.Items.Clear();    // 送信ﾃｰﾌﾞﾙ名
     // The fourth restriction limits the schema rows to user tables, leaving out system tables and
     // views.
     string[] restriction = { null, null, null, "TABLE" };

     DataTable SchTb = 
        dbcn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, restriction);
     // With no tables found, the stored table name is cleared, so a later successful read falls
     // back to the first entry.
     if ( SchTb.Rows.Count < 1 ) {
        SetDat.TableName = "";
        if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 3 ) 
          MessageBox.Show("送信データテーブルがありません",
                           Text, MessageBoxButtons.OK,
                           MessageBoxIcon.Exclamation);
        else
          MessageBox.Show("送信データシートがありません",
                           Text, MessageBoxButtons.OK,
                           MessageBoxIcon.Exclamation);
        // With no tables found, the list stays empty and the connection is closed before
        // returning.
        dbcn.Close();
        return false;
      }
      // SetFlag keeps the SelectedIndex assignments below from running
      // TableLB_SelectedIndexChanged, which would reconnect. GetTableField and the line after it
      // leave SetFlag false.
      SetFlag = true;                 // setting中
      if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 3 ) {
//      Mdbの場合
        foreach ( DataRow rec in SchTb.Rows ) {
          // Column 2 of an OLE DB Tables schema row is the table name.
          TableLB.Items.Add(rec[2].ToString());
        }
      }
      else {      // xlsの場合      
        foreach ( DataRow rec in SchTb.Rows ) {
          // Worksheets are listed under names ending in "$", or in "$'" when the name is quoted (a
          // name with spaces); other names are skipped.
          if ( rec[2].ToString().EndsWith("$") || rec[2].ToString().EndsWith("$'") ) {
            TableLB.Items.Add(rec[2].ToString());
          }
        }
      }
      // Reselects the stored table when it is still present, and otherwise falls back to the first
      // entry.
      if ( string.IsNullOrEmpty( SetDat.TableName ))
        TableLB.SelectedIndex = 0;
      else 
        TableLB.SelectedIndex = TableLB.Items.IndexOf(SetDat.TableName);
      // IndexOf gives -1 when the stored name is no longer in the list, for example after the
      // source file changed, and that case lands here.
      if ( TableLB.SelectedIndex < 0 )
        TableLB.SelectedIndex = 0;
      bool fld = GetTableField();
      SetFlag = false;                // setting中
      // Closed whether or not the column read succeeded.
      dbcn.Close();
      return fld;
    }

//  BHTﾌｨｰﾙﾄﾞ桁数を表示
    private void DspBhtFld()
    {
      // Reads only SetDat and TopFld. Most callers set SetFlag around it so that filling the width
      // boxes and combos does not run their write-back handlers.
      int i, j, n;
      if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 3 )
        DbTableFldLB.Text = "Accessﾃｰﾌﾞﾙの\r\nﾃﾞｰﾀ項目";
      else if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 4 )
        DbTableFldLB.Text = "Excelｼｰﾄの\r\nﾃﾞｰﾀ項目";
      else
        DbTableFldLB.Text = "";
      n = SetDat.BhtFldCount;
      // Keeps the ten rows filled when possible: with 15 fields and TopFld 8, TopFld becomes 5, so
      // the rows show fields 6 to 15.
      if ( n > 10 ) { 
        if ( (n - TopFld) < 10 ) 
          TopFld = n - 10;
      }
      else
        TopFld = 0;
      // Fills at most ten rows, starting from field TopFld.
      for ( i=0, j=0; j<SetDat.BhtFldCount; i++, j++ ) {
        if ( i < 10 ) {
          BFLabel[i].Visible = true;
          // Labels are 1-based: row 0 with TopFld 5 reads 6.
          BFLabel[i].Text = (i + TopFld + 1).ToString(); 
          BFTB[i].Visible = true;
          BFTB[i].Text = SetDat.BhtFldLen[TopFld+i].ToString();
          // The column combos appear only for Access and Excel sources (index above 2).
          if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex > 2 ) {
            TFCB[i].Visible = true;
            n = i + TopFld;
            // Any negative value becomes -1, the ignore item; for example, -5 becomes -1.
            if ( SetDat.TableFld[n] < 0 )
              SetDat.TableFld[n] = -1;
            // The combo holds the "ignore" item and one item a column, so the last column is
            // Items.Count - 2; an empty combo (no table read) leaves the mapping as it is.
            if ( TFCB[i].Items.Count > 0 ) {
              // With 4 columns, Items.Count is 5, so a stored 6 becomes 3 and the combo selects
              // item 4.
              if ( SetDat.TableFld[TopFld+i] >= TFCB[i].Items.Count - 1 )
                SetDat.TableFld[TopFld+i] = (short)(TFCB[i].Items.Count - 2);
              TFCB[i].SelectedIndex = SetDat.TableFld[TopFld+i] + 1;
            }
          }
          else
            TFCB[i].Visible = false;
       }
        else
          break;
      }
      // n was reused as a field index in the loop, so it is reloaded with the count.
      n = SetDat.BhtFldCount;
      // Hides the rows past the field count.
      if ( n < 10 ) {
        // With a count of 0, every row is hidden.
        for ( i=n; i<10; ++i ) {
          BFLabel[i].Visible = false;
          BFTB[i].Visible = false;
          TFCB[i].Visible = false;
        }
      }
      // ▲ is enabled whenever the first visible row is not field 1.
      if ( TopFld > 0 ) {
        UpBtn.Enabled = true;
      }
      else 
        UpBtn.Enabled = false;
      // ▼ is enabled only while fields remain below the tenth visible row.
      if ( (SetDat.BhtFldCount - TopFld) > 10 ) {
        DownBtn.Enabled = true;
      }
      else 
        DownBtn.Enabled = false;
    }

//  送信ﾃﾞｰﾀをTable表示
    private void DspData()
    {
      // Called only from Load.
      if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex > 2 ) {  //Access or Excel
         送信ﾃﾞｰﾀLB.Text = "データソース";
         ﾃｰﾌﾞﾙﾘｽﾄPN.Visible = true;
         if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 3 )
           ﾃﾞｰﾀｿｰｽLB.Text = "Accessテーブル";
         else
           ﾃﾞｰﾀｿｰｽLB.Text = "Excelシート";
         // Its result is ignored. If the source cannot be opened, the combos keep no items and
         // DspBhtFld leaves the stored mapping untouched.
         ﾃｰﾌﾞﾙﾘｽLB表示();
      }
      else {          // fix Len or csv
        送信ﾃﾞｰﾀLB.Text = "送信ファイル";
        ﾃｰﾌﾞﾙﾘｽﾄPN.Visible = false;
      }
      // Rewrites the header with the same text the designer sets.
      BFieldLabel.Text = "  フィールド\r\n No      桁数";
      DspBhtFld();
    }

//  データ形式の選択がChangeしたら
    private void 送信ﾃﾞｰﾀ形式CB_SelectedIndexChanged(object sender, EventArgs e)
    {
      string fext;

      // Fires only for a change made by the user, not while Load sets the index.
      if ( !SetFlag ) {     // SetDat表示中は処理しない
        // Takes the extension from the text box as typed, which reaches SetDat.DatSouce only
        // through Enter, the browse button or Save.
        fext =Path.GetExtension(送信ﾃﾞｰﾀTB.Text).ToLower();
// Access Table or Excel Table
        if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex > 2 ) {
          // The mapping is reset before the new source's tables are read.
          InitTableList();
 
          送信ﾃﾞｰﾀLB.Text = "データソース";
          ﾃｰﾌﾞﾙﾘｽﾄPN.Visible = true;
          if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 3 ) {
            ﾃﾞｰﾀｿｰｽLB.Text = "Accessテーブル";
            if ( !fext.Equals(".mdb") && !fext.Equals(".accdb") ) {
              MessageBox.Show("Accessファイルを指定してください",
                              Text, MessageBoxButtons.OK,
                              MessageBoxIcon.Warning);
              送信ﾃﾞｰﾀTB.Focus();
            }
            else {
              ﾃｰﾌﾞﾙﾘｽLB表示();
            }
          } else {
            ﾃﾞｰﾀｿｰｽLB.Text = "Excelシート";
            if ( !fext.Equals(".xls") && !fext.Equals(".xlsx") ) {
              MessageBox.Show("Excelファイルを指定してください",
                              Text, MessageBoxButtons.OK,
                              MessageBoxIcon.Warning);
              送信ﾃﾞｰﾀTB.Focus();
            }
            else {
              ﾃｰﾌﾞﾙﾘｽLB表示();
            }
          }
          // The rows are redrawn even when the extension check failed, with the combos emptied by
          // InitTableList.
          SetFlag = true;    // setting中
          DspBhtFld();
          SetFlag = false;  // not setting中
        }

// fix Len or csv
        else {
          送信ﾃﾞｰﾀLB.Text = "送信ファイル";
          ﾃｰﾌﾞﾙﾘｽﾄPN.Visible = false;
          SetFlag = true;    // setting中
          DspBhtFld();
          SetFlag = false;  // not setting中
          // A text format chosen while the source is a database or workbook file only gives a
          // warning; the type is still stored.
          if ( ErrExt.IndexOf(fext.PadRight(6)) >= 0 ) {
            MessageBox.Show("Textファイルを指定してください",
                            Text, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
            送信ﾃﾞｰﾀTB.Focus();
          }
        }
      // Stored for text and table formats alike, after any warning above.
      SetDat.DatType = 送信ﾃﾞｰﾀ形式CB.SelectedIndex;
      変更 = true;
      }
    }

//  送信ﾃﾞｰﾀ参照ボタンをクリック
    private void 送信ﾃﾞｰﾀ参照Btn_Click(object sender, EventArgs e)
    {
      // Opens in the current source's folder, or in SetDat.TxFolder when no source has been
      // entered yet.
      if ( !string.IsNullOrEmpty(送信ﾃﾞｰﾀTB.Text) ) {
        送信ﾃﾞｰﾀDlg.InitialDirectory =
                       Path.GetDirectoryName(送信ﾃﾞｰﾀTB.Text);
        送信ﾃﾞｰﾀDlg.FileName = 送信ﾃﾞｰﾀTB.Text;
      }
      else {
        送信ﾃﾞｰﾀDlg.InitialDirectory = SetDat.TxFolder;
        送信ﾃﾞｰﾀDlg.FileName = "";
      }
      if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex < 3 ) {
        送信ﾃﾞｰﾀDlg.Title = "送信データファイルを設定してください";
        // An empty filter lists all files for the three text formats.
        送信ﾃﾞｰﾀDlg.Filter = "";
      }
      else {
        送信ﾃﾞｰﾀDlg.Title = "送信データソースを設定してください";
        if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 3 )
          送信ﾃﾞｰﾀDlg.Filter = "Accessテータ|*.mdb;*.accdb";
        else 
          送信ﾃﾞｰﾀDlg.Filter = "Excelシート|*.xls;*.xlsx";
     }
      if ( 送信ﾃﾞｰﾀDlg.ShowDialog() == DialogResult.OK ) { 
        // Setting the text runs 送信ﾃﾞｰﾀTB_TextChanged, which marks 変更 when the text changes, since
        // SetFlag is false here.
        送信ﾃﾞｰﾀTB.Text = 送信ﾃﾞｰﾀDlg.FileName;
        // The table list is reloaded only when the chosen file differs from the stored source.
        if ( SetDat.DatSouce != 送信ﾃﾞｰﾀTB.Text ) { 
          // Stored at once; for the text formats, the extension is checked later by Save.
          SetDat.DatSouce = 送信ﾃﾞｰﾀTB.Text;   // 送信ﾃﾞｰﾀﾌｧｲﾙ.既存
          if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex > 2 ) {
            InitTableList();
            ﾃｰﾌﾞﾙﾘｽLB表示();
            SetFlag = true;    // setting中
            DspBhtFld();
            SetFlag = false;  // not setting中
          }
        }
        変更 = true;
      }
    }

//  送信ﾃﾞｰﾀTBが変更になった場合
    private void 送信ﾃﾞｰﾀTB_TextChanged(object sender, EventArgs e)
    {
      // Only marks the change. The text reaches SetDat.DatSouce through Enter, the browse button
      // or Save.
      if ( !SetFlag )                        // 変更中でなければ
        変更 = true;
    }

//  送信ﾃﾞｰﾀTB_KeyUpのときEnterだったら
    void 送信ﾃﾞｰﾀTB_KeyUp(object sender, KeyEventArgs e)
    {
      string fext;
      // After an error message, MsgFlag is left true so the next key release only clears it and
      // runs no second check.
      if ( MsgFlag ) 
        MsgFlag = false;
      else if ( e.KeyCode == Keys.Return ) {
        // Enter checks existence first, then the extension against the chosen format. Any failure
        // leaves SetDat.DatSouce unchanged.
        if ( !File.Exists(送信ﾃﾞｰﾀTB.Text) ) {
          sb.Clear();
          sb.Append(送信ﾃﾞｰﾀTB.Text);
          sb.Append("\r\nファイルが存在しません");
          MessageBox.Show(sb.ToString(), Text, 
                          MessageBoxButtons.OK, MessageBoxIcon.Warning);
          MsgFlag = true;
        }
        else {
          fext =Path.GetExtension(送信ﾃﾞｰﾀTB.Text).ToLower();
          if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex < 3 
            && ErrExt.IndexOf(fext.PadRight(6)) >= 0 ) {
            MessageBox.Show("Textファイルを指定してください",
                            Text, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
            MsgFlag = true;
          }
          //      Mdb形式を選んでいたら
          else if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 3 
             && !fext.Equals(".mdb") && !fext.Equals(".accdb") ) {
            MessageBox.Show("Accessファイルを指定してください",
                            Text, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
            MsgFlag = true;
          }
          //      Excel形式を選んでいたら
          else if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex == 4 
             && !fext.Equals(".xls") && !fext.Equals(".xlsx") ) {
            MessageBox.Show("Excelファイルを指定してください",
                            Text, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
            MsgFlag = true;
            // Only the Excel mismatch also clears the table list and mapping, and the redraw after
            // it runs without SetFlag set.
            InitTableList();
            DspBhtFld();
          }
          else { 
            // The source is stored only after its existence and extension pass the checks.
            SetDat.DatSouce = 送信ﾃﾞｰﾀTB.Text;
            if ( 送信ﾃﾞｰﾀ形式CB.SelectedIndex > 2 ) {
              InitTableList();
              // Reads the new source's tables with the identity mapping InitTableList just set, so
              // earlier column choices are lost.
              ﾃｰﾌﾞﾙﾘｽLB表示();
            }
            SetFlag = true;    // setting中
            DspBhtFld();
            SetFlag = false;  // not setting中
          }
        }
      }
    }

//  BHFR1Fが0かBS,TAB,EnterかExtensionを除く ｱﾙﾌｧﾍﾞｯﾄ,数字以外を無効
    private void BhtFileTB_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Backspace, Tab and Enter pass. Otherwise only letters, digits and '.' are let through,
      // within an 8.3 name: at most 8 characters before the dot and 3 after it.
      if ( e.KeyChar != 8 && e.KeyChar != 9 && e.KeyChar != 13) {
        if ( e.KeyChar>=48 && e.KeyChar<=57
          || e.KeyChar>=65 && e.KeyChar<=90
          || e.KeyChar>=97 && e.KeyChar<=122
          || e.KeyChar == '.' ) {
          // less is the caret index, dotpt is the index of the dot or -1 when there is none, and
          // len is the current length.
          int less = BhtFileTB.SelectionStart;
          int dotpt = BhtFileTB.Text.IndexOf('.');
          int len = BhtFileTB.Text.Length;
          if ( e.KeyChar == '.' ) {    // keyPress. 
            // A dot is refused as the first character and when one is already present.
            if ( less == 0 )
              e.KeyChar = '\0';
            else if ( dotpt >= 0 )
              e.KeyChar = '\0';
          }
          else if ( dotpt >=0 ) {
            // With a dot present, a name part of 8 characters takes no more characters before the
            // dot.
            if  ( dotpt >= 8 && less <= dotpt ) { // before .
              e.KeyChar = '\0';
            }    
            else if ( less > dotpt ) { // after .
              // For "ABCDEFGH.TX" (dot at 8), a key at caret 11 is let through because the
              // extension has 2 characters; a key at caret 3 was refused above.
              if ( (len - dotpt - 1) >= 3 )
                e.KeyChar = '\0';
            }
          }
          else if ( len >= 8 )
            e.KeyChar = '\0';
        }
        else
          e.KeyChar = '\0';
      }
    }

//  BHFR1Fが変更になった場合
    private void BhtFileTB_TextChanged(object sender, EventArgs e)
    {
      if ( !SetFlag ) {                        // 変更中でなければ
        // Stored on every keystroke; "OUT.DAT" shows the settings name "OUT.flda".
        SetDat.BhtFName = BhtFileTB.Text;
        sb.Clear();
        sb.Append(Path.GetFileNameWithoutExtension(SetDat.BhtFName));
        sb.Append(".flda");
        設定ﾌｧｲﾙ.Text = sb.ToString();        
        変更 = true;
      }
    }

//  BHFRﾌｨｰﾙﾄﾞ桁数の入力時、0か0から始まる数式だけったら処理しない
    private void BhtFldTB_KeyPress(object sender, KeyPressEventArgs e)
    {
      int less;
      int w;

      // Only digits pass, never a 0 into an empty box or at the front, and the value rebuilt with
      // the key at the caret may not pass 30. With "3" and the caret after it, '5' makes 35 and is
      // refused, while '0' makes 30 and passes.
      if ( e.KeyChar != 8 && e.KeyChar != 9 && e.KeyChar != 13) {
        if ( e.KeyChar>=48 && e.KeyChar<=57 ) {
//        欄が空白なら
          w = ((TextBox)sender).Text.Length;
          if ( w == 0 ) {
//          入力が 0はNOT GO
            if ( e.KeyChar == '0') 
              e.KeyChar = '\0';
          }
          else {
//          カーソル位置を取得
            less = ((TextBox)sender).SelectionStart;
            // Refuses a leading zero, so the count cannot start with 0.
            if ( w>0 && less == 0 && e.KeyChar == '0' ) {
              e.KeyChar = '\0';
            }
            else if ( ((TextBox)sender).SelectedText
                         != ((TextBox)sender).Text )  { 
              // Reached only when the text is not wholly selected. A key typed over the whole text
              // replaces it with one digit, which cannot pass 30.
              if ( Convert.ToInt32( ((TextBox)sender).Text.Substring(0, less) 
                           + e.KeyChar 
                           + ((TextBox)sender).Text.Substring(less, (w-less))) > 30 )
                e.KeyChar = '\0';
            }
          }
        }
        else
          e.KeyChar = '\0';
      }
    }

//  BHTﾌｨｰﾙﾄﾞ桁数 変更の場合
    private void BhtFldTB_TextChanged(object sender, EventArgs e)
    {
      int tmp;
      // An empty box is ignored, so clearing it keeps the last count in SetDat; Save then refuses
      // the empty box.
      if ( !SetFlag && ((TextBox)sender).Text != "" ) {
        // Pasted text that is not all digits is cleared, as typing refuses it.
        if ( !int.TryParse(((TextBox)sender).Text, NumberStyles.None, null, out tmp) ) {
          ((TextBox)sender).Text = "";
          return;
        }
        // Pasted or other text over the limit is clamped to 30 fields.
        if ( tmp > 30 ) {
          // Setting "30" below re-enters this handler, which stores and redraws 30 if that is new.
          // The outer call then finds the count unchanged.
          tmp = 30;
          ((TextBox)sender).Text = "30";
        }
        // Redraws only when the count really changes. The redraw runs under SetFlag so its row
        // updates do not write back.
        if ( tmp != SetDat.BhtFldCount ) {
          SetDat.BhtFldCount = tmp;
          SetFlag = true;    // setting中
          DspBhtFld();
          SetFlag = false;  // not setting中
          変更 = true;
        }
      }
    }

//  送信ﾃｰﾌﾞﾙを選択したら
    private void TableLB_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Runs only for the user's pick, because code that sets SelectedIndex does so under SetFlag.
      if ( !SetFlag ) {
        if ( TableLB.SelectedIndex >= 0 ) {
          if ( ConnectDataBase() ) {
            // GetTableField needs the open connection; it is closed right after the column names
            // are read.
            SetFlag = true;    // setting中
            GetTableField();
            dbcn.Close();
            DspBhtFld();            
            SetFlag = false;  // not setting中
          }
        }
        // Marked as changed even when no table is selected or the connection fails.
        変更 = true;
      }
    }

//  BHﾌｨｰﾙﾄﾞ桁数の入力時
    private void BFTB1_KeyPress(object sender, KeyPressEventArgs e)
    {
      int less;
      int w;

      // Example: with "819" and the caret at the end, '3' would make 8193 and is refused, while
      // '2' makes 8192 and passes.
      if ( e.KeyChar != 8 && e.KeyChar != 9 && e.KeyChar != 13) {
        if ( e.KeyChar>=48 && e.KeyChar<=57 ) {
//        欄が空白なら
          w = ((TextBox)sender).Text.Length;
          if ( w == 0 ) {
//          入力が 0はNOT GO
            if ( e.KeyChar == '0') 
              e.KeyChar = '\0';
          }
          else {
//          カーソル位置を取得
            less = ((TextBox)sender).SelectionStart;
            // Same rule as the field count: no leading zero, and the value rebuilt with the key at
            // the cursor may not pass 8192.
            if ( w>0 && less == 0 && e.KeyChar == '0' ) {
              e.KeyChar = '\0';
            }       
            else if ( ((TextBox)sender).SelectedText
                         != ((TextBox)sender).Text )  {
              if ( Convert.ToInt32( ((TextBox)sender).Text.Substring(0, less) 
                           + e.KeyChar 
                           + ((TextBox)sender).Text.Substring(less, (w-less))) > 8192 )
                e.KeyChar = '\0';
            }
          }
        }
        else
          e.KeyChar = '\0';
      }
    }

//  BHﾌｨｰﾙﾄﾞ桁数の変更を記憶
    private void BFTB1_TextChanged(object sender, EventArgs e)
    {
      int i, tmp;

      // An emptied box stores nothing, so the field keeps its previous width.
      if ( !SetFlag && ((TextBox)sender).Text != "" ) {
        // Pasted text that is not all digits is cleared, as typing refuses it.
        if ( !int.TryParse(((TextBox)sender).Text, NumberStyles.None, null, out tmp) ) {
          ((TextBox)sender).Text = "";
          return;
        }
        // The value written back is capped at 8192, but the text box keeps what was typed.
        if ( tmp > 8192 ) {
          tmp = 8192;
        }
        for ( i=0; i<10; i++ ) {
          // Finds which row sent the change and stores it into field TopFld+row.
          if ( sender == BFTB[i] ) {
            // With TopFld 5, the third row (i = 2) stores into BhtFldLen[7], which is shown as
            // field 8.
            SetDat.BhtFldLen[TopFld+i] = (short)tmp;
            break;
          }
        }
      変更 = true;
      }
    }

//  送信ﾃﾞｰﾀﾌｨｰﾙﾄﾞが変更になった場合
    private void TFCB1_SelectedIndexChanged(object sender, EventArgs e)
    {
      int i;
      if ( !SetFlag ) {
//      テーブルﾌｨｰﾙﾄﾞの変更チェック
        for ( i=0; i<10; i++ ) {
          if ( sender == TFCB[i] ) {
            // Combo index minus one gives the column index; the "ignore" item stores -1.
            SetDat.TableFld[TopFld+i] =(short)(((ComboBox)sender).SelectedIndex - 1);
            break;
          }
        }
        変更 = true;
      }
    }

//  ﾌｨｰﾙﾄﾞ欄を▲で1減らす
    private void UpBtn_Click(object sender, EventArgs e)
    {
      // Scrolling is possible only with more than ten fields.
      if ( SetDat.BhtFldCount >= 11 ) {
        // TopFld never goes below 0. The redraw runs under SetFlag so the refilled rows do not
        // write back.
        if ( TopFld > 0 ) {
          TopFld = TopFld - 1;
          SetFlag = true;    // setting中
          DspBhtFld();
          SetFlag = false;  // not setting中
        }
      }
    }

//  ﾌｨｰﾙﾄﾞ欄を▼で1増やす
    private void DownBtn_Click(object sender, EventArgs e)
    {
      if ( SetDat.BhtFldCount >= 11 ) {
        // Moves down only while more than ten fields remain from TopFld, so the last row never
        // passes the last field.
        if ( (SetDat.BhtFldCount - TopFld) > 10 ) {
          // With 15 fields, TopFld stops at 5, so the last row shows field 15.
          TopFld = TopFld + 1;
          SetFlag = true;    // setting中
          DspBhtFld();
          SetFlag = false;  // not setting中
        }
      }
    }
  }
}

/*
 * Asks for a terminal file name and one table or sheet from a schema table, then writes both into
 * an entry of an array shared with the caller. The caller must set ExcelFlg, AddFlg and, for 追加,
 * SetCount before showing the dialog, because the load handler and 登録 read them. After the dialog
 * closes, EditFlg tells the caller whether an entry was written.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using SetData;

namespace Touroku
{
    /// <summary>
    /// Registration dialog of SetDataBaseForm: a terminal file and the table or sheet that keeps
    /// its data. 追加 stores into SetDat[SetCount], 編集 into SetDat[index].
    /// </summary>
    public class TourokuForm : Form
    {
        /// <summary>
        /// Shared with the caller. The dialog writes into its entries and never resizes the array.
        /// </summary>
        public RxCommitDat[] SetDat;
        /// <summary>
        /// Index of the first free entry, read only when AddFlg is set. The caller keeps it below
        /// SetDat.Length.
        /// </summary>
        public int SetCount;
        public Boolean ExcelFlg;     // True:Excel時
        public Boolean AddFlg;       // True:追加 False:編集
        public Boolean EditFlg;      // True:登録した

        /// <summary>
        /// Schema rows offered for choice. Column 2 holds the table or sheet name.
        /// </summary>
        DataTable dt;
        /// <summary>
        /// Entry shown and overwritten when editing.
        /// </summary>
        int Index;

        private Label label1;
        private TextBox BhtFileTB;
        private Label ﾃｰﾌﾞﾙLB;
        private ListBox TableLB;
        private Button 登録Btn;
        private Button 取消Btn;
        private System.ComponentModel.IContainer components = null;

        //初期化処理
        public TourokuForm(OleDbConnection cn, DataTable tb, RxCommitDat[] sd, int index)
        {
            InitializeComponent();
            dt = tb;
            SetDat = sd;
            Index = index;
        }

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
            this.label1 = new Label();
            this.BhtFileTB = new TextBox();
            this.ﾃｰﾌﾞﾙLB = new Label();
            this.TableLB = new ListBox();
            this.登録Btn = new Button();
            this.取消Btn = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "BHTﾌｧｲﾙ名";
            // 
            // BhtFileTB
            // 
            this.BhtFileTB.BorderStyle = BorderStyle.FixedSingle;
            this.BhtFileTB.CharacterCasing = CharacterCasing.Upper;
            this.BhtFileTB.ImeMode = ImeMode.Off;
            this.BhtFileTB.Location = new System.Drawing.Point(110, 8);
            this.BhtFileTB.MaxLength = 12;
            this.BhtFileTB.Name = "BhtFileTB";
            this.BhtFileTB.Size = new System.Drawing.Size(120, 19);
            this.BhtFileTB.TabIndex = 0;
            // 
            // ﾃｰﾌﾞﾙLB
            // 
            this.ﾃｰﾌﾞﾙLB.AutoSize = true;
            this.ﾃｰﾌﾞﾙLB.Location = new System.Drawing.Point(8, 40);
            this.ﾃｰﾌﾞﾙLB.Name = "ﾃｰﾌﾞﾙLB";
            this.ﾃｰﾌﾞﾙLB.Size = new System.Drawing.Size(94, 12);
            this.ﾃｰﾌﾞﾙLB.TabIndex = 5;
            this.ﾃｰﾌﾞﾙLB.Text = "保存Accessﾃｰﾌﾞﾙ";
            // 
            // TableLB
            // 
            this.TableLB.BackColor = System.Drawing.Color.LightBlue;
            this.TableLB.FormattingEnabled = true;
            this.TableLB.ItemHeight = 12;
            this.TableLB.Location = new System.Drawing.Point(110, 36);
            this.TableLB.Name = "TableLB";
            this.TableLB.ScrollAlwaysVisible = true;
            this.TableLB.Size = new System.Drawing.Size(200, 88);
            this.TableLB.TabIndex = 1;
            // 
            // 登録Btn
            // 
            this.登録Btn.Cursor = Cursors.Hand;
            this.登録Btn.Location = new System.Drawing.Point(110, 134);
            this.登録Btn.Name = "登録Btn";
            this.登録Btn.Size = new System.Drawing.Size(60, 23);
            this.登録Btn.TabIndex = 2;
            this.登録Btn.Text = "登録";
            this.登録Btn.UseVisualStyleBackColor = true;
            this.登録Btn.Click += new EventHandler(this.登録Btn_Click);
            // 
            // 取消Btn
            // 
            this.取消Btn.Cursor = Cursors.Hand;
            this.取消Btn.Location = new System.Drawing.Point(180, 134);
            this.取消Btn.Name = "取消Btn";
            this.取消Btn.Size = new System.Drawing.Size(60, 23);
            this.取消Btn.TabIndex = 3;
            this.取消Btn.Text = "取消";
            this.取消Btn.UseVisualStyleBackColor = true;
            this.取消Btn.Click += new EventHandler(this.取消Btn_Click);
            // 
            // TourokuForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.GreenYellow;
            this.ClientSize = new System.Drawing.Size(320, 166);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BhtFileTB);
            this.Controls.Add(this.ﾃｰﾌﾞﾙLB);
            this.Controls.Add(this.TableLB);
            this.Controls.Add(this.登録Btn);
            this.Controls.Add(this.取消Btn);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "TourokuForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "受信データ保存設定";
            this.TopMost = true;
            this.Load += new EventHandler(this.TourokuForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //画面ロード時
        private void TourokuForm_Load(object sender, EventArgs e)
        {
            if (ExcelFlg)
            {
                ﾃｰﾌﾞﾙLB.Text = "保存Excelｼｰﾄ";
            }
            // Column 2 of each schema row is the table name; Excel sheets end in "$", or in "$'"
            // when the name is quoted (a name with spaces).
            foreach (DataRow rec in dt.Rows)
            {
                if (!ExcelFlg || rec[2].ToString().EndsWith("$") || rec[2].ToString().EndsWith("$'"))
                {
                    TableLB.Items.Add(rec[2].ToString());
                }
            }
            // When editing, the stored entry is shown. IndexOf gives -1 when its table is no
            // longer listed, which leaves nothing selected, so 登録 asks for a choice again.
            if (!AddFlg)                 // 編集の時
            {
                BhtFileTB.Text = SetDat[Index].BhtFName;
                TableLB.SelectedIndex = TableLB.Items.IndexOf(SetDat[Index].TableName);
            }
        }

        //登録
        private void 登録Btn_Click(object sender, EventArgs e)
        {
            RxCommitDat dat;

            // The name is checked before the selection, so an empty dialog reports the name first.
            // The text box upper-cases the name and stops it at 12 characters as it is typed.
            if (string.IsNullOrEmpty(BhtFileTB.Text))
            {
                MessageBox.Show("BHTファイル名を入力してください", Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                BhtFileTB.Focus();
                return;
            }
            // Each failed check returns with the dialog open, EditFlg unchanged and focus on the
            // field to correct.
            if (TableLB.SelectedIndex < 0)
            {
                MessageBox.Show(ﾃｰﾌﾞﾙLB.Text + "を選択してください", Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                TableLB.Focus();
                return;
            }
            // 追加は空き位置 SetDat[SetCount]、編集は SetDat[Index]
            dat = AddFlg ? SetDat[SetCount] : SetDat[Index];
            dat.BhtFName = BhtFileTB.Text;
            dat.TableName = TableLB.SelectedItem.ToString();
            // Set only after both checks pass, so true means the entry was filled.
            EditFlg = true;
            this.Close();
        }

        //取消
        private void 取消Btn_Click(object sender, EventArgs e)
        {
            // Cancelling leaves SetDat untouched.
            EditFlg = false;
            this.Close();
        }
    }
}

/*
 * Manages a settings list of at most 20 entries, each mapping a BHT file name to the Access table,
 * or to the Excel sheet when ExcelFlg is set, that stores its received data. The constructor takes
 * an open OleDb connection and a settings file path, reads the connection's table schema and
 * prepares 20 RxCommitDat slots. On Load, Module1.Load fills those slots and returns how many are
 * in use. Add, edit and delete open TourokuForm modally on the shared CDat array, then update the
 * ListView so list row i always shows CDat[i]. The end button saves through Module1.Save; with no
 * entries it closes the form and removes the settings file instead.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.IO;
using System.Windows.Forms;
using SetData;

namespace SetDataBase
{
    public class SetDataBaseForm : Form
    {
        /// <summary>
        /// Must be set before the form loads, because Load reads it to rename the third column; it
        /// is also passed on to every TourokuForm.
        /// </summary>
        public Boolean ExcelFlg;     // True:Excel時

        string FileType;
        Touroku.TourokuForm ParaSetForm;
        /// <summary>
        /// Fixed at 20 slots. Only the first SetCount are in use, packed in list order, and slot
        /// SetCount is the one an add fills.
        /// </summary>
        RxCommitDat[] CDat;
        int SetCount;
        ListViewItem ListItem;
        OleDbConnection dbcn;
        /// <summary>
        /// Schema rows for the connection's tables, read once in the constructor and handed to each
        /// TourokuForm.
        /// </summary>
        DataTable dt;
        string CdFile;
        /// <summary>
        /// tpEndBtn_Click reads this right after calling Close, to learn whether the close went
        /// ahead.
        /// </summary>
        bool EndFlg;            // True:終了確認後

        private ListView SetTransLV;
        private ColumnHeader BHTﾌｧｲﾙ;
        private ColumnHeader 通信方向;
        private ColumnHeader 保存ﾃｰﾌﾞﾙ;
        private ToolStrip toolStrip1;
        private ToolStripButton tpEndBtn;
        private ToolStripButton tpAddBtn;
        private ToolStripButton tpEditBtn;
        private ToolStripButton tpDelBtn;
        private Timer timer1;
        private System.ComponentModel.IContainer components;

        //初期化処理
        public SetDataBaseForm(OleDbConnection cn, string cdf)   
        {
            try
            {
                InitializeComponent();
                FileType = "GarriVik受信設定 v1.00";
                CDat = new RxCommitDat[20];
                for (int i = 0; i < 20; i++)
                {
                    CDat[i] = new RxCommitDat();
                }
                dbcn = cn;
                // The fourth restriction keeps only rows whose TABLE_TYPE is "TABLE", which leaves
                // out views and system tables.
                dt = dbcn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                    new object[] { null, null, null, "TABLE" });

                CdFile = cdf;
            }
            catch (Exception e)
            {
                // A failed construction disposes the half-built form before the exception reaches
                // the caller.
                this.Dispose();
                throw e;
            }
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
            this.components = new System.ComponentModel.Container();
            this.timer1 = new Timer(this.components);
            this.SetTransLV = new ListView();
            this.BHTﾌｧｲﾙ = new ColumnHeader();
            this.通信方向 = new ColumnHeader();
            this.保存ﾃｰﾌﾞﾙ = new ColumnHeader();
            this.toolStrip1 = new ToolStrip();
            this.tpAddBtn = new ToolStripButton();
            this.tpEditBtn = new ToolStripButton();
            this.tpDelBtn = new ToolStripButton();
            this.tpEndBtn = new ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            // 
            // SetTransLV
            // 
            this.SetTransLV.BackColor = System.Drawing.Color.LightBlue;
            this.SetTransLV.BackgroundImageTiled = true;
            this.SetTransLV.BorderStyle = BorderStyle.FixedSingle;
            this.SetTransLV.Columns.AddRange(new ColumnHeader[] {
                this.BHTﾌｧｲﾙ,
                this.通信方向,
                this.保存ﾃｰﾌﾞﾙ});
            this.SetTransLV.Cursor = Cursors.Hand;
            this.SetTransLV.Dock = DockStyle.Bottom;
            this.SetTransLV.FullRowSelect = true;
            this.SetTransLV.GridLines = true;
            this.SetTransLV.Location = new System.Drawing.Point(0, 27);
            this.SetTransLV.MultiSelect = false;
            this.SetTransLV.Name = "SetTransLV";
            this.SetTransLV.Size = new System.Drawing.Size(394, 180);
            this.SetTransLV.TabIndex = 1;
            this.SetTransLV.UseCompatibleStateImageBehavior = false;
            this.SetTransLV.View = View.Details;
            this.SetTransLV.SelectedIndexChanged += new EventHandler(this.SetTransLV_SelectedIndexChanged);
            // 
            // BHTﾌｧｲﾙ
            // 
            this.BHTﾌｧｲﾙ.Text = "BHTﾌｧｲﾙ";
            this.BHTﾌｧｲﾙ.Width = 80;
            // 
            // 通信方向
            // 
            this.通信方向.Text = "通信方向";
            this.通信方向.TextAlign = HorizontalAlignment.Center;
            this.通信方向.Width = 63;
            // 
            // 保存ﾃｰﾌﾞﾙ
            // 
            this.保存ﾃｰﾌﾞﾙ.Text = "保存Accessﾃｰﾌﾞﾙ";
            this.保存ﾃｰﾌﾞﾙ.Width = 193;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.GreenYellow;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.tpAddBtn,
                this.tpEditBtn,
                this.tpDelBtn,
                this.tpEndBtn});
            this.toolStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(394, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tpAddBtn
            // 
            this.tpAddBtn.BackColor = System.Drawing.Color.GreenYellow;
            this.tpAddBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tpAddBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tpAddBtn.Name = "tpAddBtn";
            this.tpAddBtn.Size = new System.Drawing.Size(36, 22);
            this.tpAddBtn.Text = "追加";
            this.tpAddBtn.Click += new EventHandler(this.tpAddBtn_Click);
            // 
            // tpEditBtn
            // 
            this.tpEditBtn.BackColor = System.Drawing.Color.GreenYellow;
            this.tpEditBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tpEditBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tpEditBtn.Name = "tpEditBtn";
            this.tpEditBtn.Size = new System.Drawing.Size(36, 22);
            this.tpEditBtn.Text = "編集";
            this.tpEditBtn.Click += new EventHandler(this.tpEditBtn_Click);
            // 
            // tpDelBtn
            // 
            this.tpDelBtn.BackColor = System.Drawing.Color.GreenYellow;
            this.tpDelBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tpDelBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tpDelBtn.Name = "tpDelBtn";
            this.tpDelBtn.Size = new System.Drawing.Size(36, 22);
            this.tpDelBtn.Text = "削除";
            this.tpDelBtn.Click += new EventHandler(this.tpDelBtn_Click);
            // 
            // tpEndBtn
            // 
            this.tpEndBtn.Alignment = ToolStripItemAlignment.Right;
            this.tpEndBtn.BackColor = System.Drawing.Color.GreenYellow;
            this.tpEndBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tpEndBtn.DoubleClickEnabled = true;
            this.tpEndBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tpEndBtn.Name = "tpEndBtn";
            this.tpEndBtn.Size = new System.Drawing.Size(36, 22);
            this.tpEndBtn.Text = "終了";
            this.tpEndBtn.Click += new EventHandler(this.tpEndBtn_Click);
            // 
            // SetDataBaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(394, 207);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.SetTransLV);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "SetDataBaseForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Tag = "";
            this.Text = "受信データ保存Accessテーブル設定";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.SetDataBaseForm_FormClosing);
            this.Load += new EventHandler(this.SetDataBaseForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //画面ロード時
        private void SetDataBaseForm_Load(object sender, EventArgs e)
        {
            if (ExcelFlg)
            {
                SetTransLV.Columns[2].Text = "保存Excelｼｰﾄ";
            }

            // Reads the saved entries from CdFile into CDat, passing FileType; the return value
            // becomes SetCount, and a result of 0 or less leaves the list empty.
            SetCount = Module1.Load(FileType, CdFile, CDat);

            if (SetCount > 0)
            {
                //初期表示
                for (int i = 0; i < SetCount; i++)
                {
                    SetDspComit(CDat[i], -1);
                }
                // Selecting row 0 raises SelectedIndexChanged, and that handler enables edit and
                // delete.
                SetTransLV.Items[0].Selected = true;
            }
            else
            {
                tpEditBtn.Enabled = false;
                tpDelBtn.Enabled = false;
            }
        }
        //終了要求
        private void SetDataBaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every close, whether from the title bar or from the Close calls in
            // tpEndBtn_Click. With no entries, the user must confirm before the form goes away.
            if (SetCount < 1)       // 設定数：０
            {
                if (MessageBox.Show("設定がありません。\r\n終了してもいいですか？", Text, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
            EndFlg = true;
        }

        //終了
        private void tpEndBtn_Click(object sender, EventArgs e)
        {
            //xml で保存
            if (SetCount > 0)
            {
                 // When Save returns false, Close is not called and the form stays open.
                 if (Module1.Save(FileType, CdFile, CDat, SetCount))
                {
                    this.Close();
                }
            }
            else
            {
                // Close raises FormClosing before it returns, so if the user chose OK, EndFlg is
                // already true at the check below.
                this.Close();
                // With no entries the settings file is removed rather than saved empty, once the
                // closing is confirmed; Cancel keeps the file and the connection.
                if (EndFlg)
                {
                    if (System.IO.File.Exists(CdFile))
                    {
                        System.IO.File.Delete(CdFile);
                    }
                    dbcn.Close();
                }
            }
        }

        //表示
        private void SetDspComit(RxCommitDat DspDat, int index)
        {
            // Fills the three columns in order: file name, a fixed arrow, then table name.
            ListItem = new ListViewItem(DspDat.BhtFName);
            ListItem.SubItems.Add("-->>");
            ListItem.SubItems.Add(DspDat.TableName);

            // -2 appends the row and selects it (add); -1 appends without selecting (initial
            // fill); any other value replaces the row at that position (edit).
            if (index == -2)             // 追加の時
            {                            // 最後に追加
                // Selected after Add: Mono's ListView fails on adding a selected 17th item.
                SetTransLV.Items.Add(ListItem);
                ListItem.Selected = true;       // 表示を選択状態にする
            }
            else
            {
                if (index == -1)         // 初期表示時
                {
                    SetTransLV.Items.Add(ListItem);
                }
                else                     // 編集の時
                {
                    // Removing and then inserting at the same position replaces the row in place;
                    // the new row is marked selected before the insert.
                    SetTransLV.Items.RemoveAt(index);       // 編集した項目を一時削除
                    ListItem.Selected = true;               // 表示を選択状態にする
                    SetTransLV.Items.Insert(index, ListItem);   // 編集した位置に挿入
                }
            }
        }

        //登録：追加
        private void tpAddBtn_Click(object sender, EventArgs e)
        {
            // CDat holds only 20 slots, so a 21st entry would have no slot.
            if (SetCount >= 20)       // 設定数：２０以上
            {
                MessageBox.Show("登録は最大20までです", Text, MessageBoxButtons.OK,
                   MessageBoxIcon.Warning);
                return;
            }
            // The list window stays hidden while the dialog is open and is shown again whether or
            // not anything was saved.
            this.Visible = false;
            // Index -1 marks a new entry. The dialog works on CDat directly, and EditFlg tells
            // whether it committed a change.
            ParaSetForm = new Touroku.TourokuForm(dbcn, dt,CDat, -1);        // 登録画面の呼出し
            ParaSetForm.SetDat = CDat;
            ParaSetForm.SetCount = SetCount;
            ParaSetForm.ExcelFlg = ExcelFlg;
            ParaSetForm.AddFlg = true;
            ParaSetForm.ShowDialog();
            if (ParaSetForm.EditFlg)
            {
                // A committed add lands in the first free slot, which joins the list when SetCount
                // is incremented. For example, with 3 entries the new one is CDat[3] and SetCount
                // becomes 4.
                SetDspComit(CDat[SetCount], -2);
                SetCount++;
                tpEditBtn.Enabled = true;
                tpDelBtn.Enabled = true;
            }
            this.Visible = true;
            ParaSetForm.Dispose();
        }

        //登録：編集
        private void tpEditBtn_Click(object sender, EventArgs e)
        {
            int index;

            if (SetCount >= 1)        // 設定数：１以上
            {
                if (SetTransLV.SelectedItems.Count >= 1)       // 選択項目数：１
                {
                    // 画面に表示されたデータを更新
                    ListItem = SetTransLV.SelectedItems[0];

                    // 対象データを決定
                    index = SetTransLV.Items.IndexOf(ListItem);

                    // The row position can be used as the CDat index because rows and slots are
                    // kept in the same order.
                    this.Visible = false;
                    ParaSetForm = new Touroku.TourokuForm(dbcn,dt,CDat,index);        // 登録画面の呼出し
                    ParaSetForm.SetDat = CDat;
                    ParaSetForm.SetCount = SetCount;
                    ParaSetForm.ExcelFlg = ExcelFlg;
                    ParaSetForm.AddFlg = false;
                    ParaSetForm.ShowDialog();
                    if (ParaSetForm.EditFlg)
                    {
                        // Only the row is redrawn here; the dialog has already written the changes
                        // into CDat[index].
                        SetDspComit(CDat[index], index);
                    }
                    this.Visible = true;
                    ParaSetForm.Dispose();
                }
            }
        }

        //登録：削除
        private void tpDelBtn_Click(object sender, EventArgs e)
        {
            int del, i;

            if (SetCount >= 1)        // 設定数：１以上
            {
                if (SetTransLV.SelectedItems.Count >= 1)       // 選択項目数：１
                {
                    // 確認メッセージ表示
                    if (MessageBox.Show("設定を削除してもいいですか？", Text, MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) != DialogResult.OK)
                    {
                        return;
                    }
                    // 画面に表示されたデータを削除
                    ListItem = SetTransLV.SelectedItems[0];

                    // 対象データを決正
                    del = SetTransLV.Items.IndexOf(ListItem);
                    // The row is removed first; the data slots are shifted next to keep rows and
                    // slots in step.
                    SetTransLV.Items.RemoveAt(del);

                    // データ部を削除
                    if (del != (SetCount - 1))      // 削除位置が最終位置でない場合
                    {
                        // Closes the gap left by the deleted entry so CDat[0..SetCount-1] stays
                        // packed in list order. The old last slot gets a new object, since the
                        // next 追加 fills it. Example: SetCount 3, delete index 0 gives
                        // CDat[0]=old[1], CDat[1]=old[2].
                        for (i = del; i < (SetCount - 1); i++)
                        {
                            CDat[i] = CDat[i + 1];
                        }
                        CDat[SetCount - 1] = new RxCommitDat();
                    }
                    //データ数を決定
                    i = SetCount - 1;
                    // SetCount shrinks by one whether or not slots had to be shifted.
                    SetCount = i;
                    if (i > 0)
                    {
                        // Selection moves to the entry that took the deleted one's place, or to
                        // the new last entry if the last was deleted. For example, with 3 entries,
                        // deleting index 2 leaves 2 entries and selects index 1.
                        if ((del + 1) > i)        // 削除位置あとに表示項目がない。。。
                        {
                            del = i - 1;          // 削除位置の手前の位置に変更
                        }
                        SetTransLV.Items[del].Selected = true;  // 項目・表示を選択状態にする
                    }
                    else
                    {
                        // With the list now empty, edit and delete are turned off until the next
                        // add.
                        tpEditBtn.Enabled = false;
                        tpDelBtn.Enabled = false;
                    }
                }
            }
        }

        //項目変更(反転)
        private void SetTransLV_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The edit and delete buttons are enabled only while a row is selected.
            if (SetTransLV.SelectedItems.Count > 0)
            {
                tpEditBtn.Enabled = true;
                tpDelBtn.Enabled = true;
            }
            else
            {
                tpEditBtn.Enabled = false;
                tpDelBtn.Enabled = false;
            }
        }
    }
}

/*
 * Drives SetDataBaseForm on a copy of ship.xlsx, with its settings file rx.xml in the test folder.
 * The TourokuForm that each 追加 or 編集 opens is answered through Ui's queue. A click that opens a
 * modal window returns only after the queued answer has closed it, so answers are queued before
 * the click. Saved settings are checked by opening a second form on the same file and comparing
 * its list, entry by entry, as "file>sheet".
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Example;
using SetDataBase;
using Xunit;

namespace Tests
{
    public class ReceiveSettingsTests
    {
        // As the example opens it: on a connection to an Excel file, with ExcelFlg set.
        static SetDataBaseForm Open(Ui ui)
        {
            // Each call connects afresh, so a second Open reads what the last 終了 saved.
            SetDataBaseForm form = new SetDataBaseForm(Program.Connect(ui.Copy("ship.xlsx")), Settings(ui));
            form.ExcelFlg = true;
            form.Show();
            return form;
        }

        static string Settings(Ui ui)
        {
            return Path.Combine(ui.Dir, "rx.xml");
        }

        // Answers TourokuForm: a terminal file name, a sheet, then 登録.
        static Action<Form> Register(string name, string sheet)
        {
            // Runs on the open TourokuForm. Selecting by item value works only if the sheet is
            // among the listed names.
            return f =>
            {
                Ui.Get<TextBox>(f, "BhtFileTB").Text = name;
                Ui.Get<ListBox>(f, "TableLB").SelectedItem = sheet;
                Ui.Click(f, "登録Btn");
            };
        }

        static string[] Listed(SetDataBaseForm form)
        {
            // Column 0 holds the terminal file name and subitem 2 the sheet, giving for example
            // "A.DAT>出荷$".
            return Ui.Get<ListView>(form, "SetTransLV").Items.Cast<ListViewItem>()
                .Select(i => i.Text + ">" + i.SubItems[2].Text).ToArray();
        }

        static void Select(SetDataBaseForm form, int index)
        {
            Ui.Get<ListView>(form, "SetTransLV").Items[index].Selected = true;
        }

        // Adds the entries with 追加 and saves them with 終了.
        static void Saved(Ui ui, params string[] names)
        {
            SetDataBaseForm form = Open(ui);
            foreach (string name in names)
            {
                // One answer per 追加, queued just before its click, so each dialog takes its own
                // name.
                ui.Then(Register(name, "出荷$"));
                Ui.Click(form, "tpAddBtn");
            }
            Ui.Click(form, "tpEndBtn");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void AddedEntriesSaveAndLoadBackInOrder()
        {
            using (Ui ui = new Ui())
            {
                SetDataBaseForm form = Open(ui);
                // Both answers are queued at once and taken in order by the two 追加 clicks.
                ui.Then(Register("A.DAT", "出荷$"), Register("B.DAT", "Sheet2$"));
                Ui.Click(form, "tpAddBtn");
                Ui.Click(form, "tpAddBtn");
                Assert.Equal(new[] { "A.DAT>出荷$", "B.DAT>Sheet2$" }, Listed(form));
                Ui.Click(form, "tpEndBtn");

                Assert.True(form.IsDisposed);
                Assert.Equal(new[] { "A.DAT>出荷$", "B.DAT>Sheet2$" }, Listed(Open(ui)));
                // The two dialogs are recorded by form name. No message box appeared besides them.
                Assert.Empty(ui.Messages.Where(m => m != "TourokuForm"));
            }
        }

        [Fact]
        public void EditChangesTheChosenEntryOnly()
        {
            using (Ui ui = new Ui())
            {
                Saved(ui, "A.DAT", "B.DAT", "C.DAT");
                SetDataBaseForm form = Open(ui);
                string shown = null;
                ui.Then(f =>
                {
                    // Read before the answer overwrites it, to show that the edit dialog opened on
                    // the selected entry.
                    shown = Ui.Get<TextBox>(f, "BhtFileTB").Text;
                    Register("X.DAT", "Sheet2$")(f);
                });
                Select(form, 1);
                Ui.Click(form, "tpEditBtn");
                Ui.Click(form, "tpEndBtn");

                Assert.Equal("B.DAT", shown);
                Assert.Equal(new[] { "A.DAT>出荷$", "X.DAT>Sheet2$", "C.DAT>出荷$" }, Listed(Open(ui)));
            }
        }

        [Fact]
        public void DeleteAfterConfirmationKeepsTheRestInOrderAndAddKeepsThem()
        {
            using (Ui ui = new Ui())
            {
                Saved(ui, "A.DAT", "B.DAT", "C.DAT");
                SetDataBaseForm form = Open(ui);
                // The first delete confirmation gets Cancel. The second, with nothing queued, gets
                // OK.
                ui.Then(Ui.Press(DialogResult.Cancel));
                Select(form, 0);
                Ui.Click(form, "tpDelBtn");
                Assert.Equal(3, Listed(form).Length);
                Ui.Click(form, "tpDelBtn");
                Assert.Equal(new[] { "B.DAT>出荷$", "C.DAT>出荷$" }, Listed(form));
                ui.Then(Register("D.DAT", "Sheet2$"));
                // The new entry goes after the remaining ones.
                Ui.Click(form, "tpAddBtn");
                Ui.Click(form, "tpEndBtn");

                Assert.Contains("設定を削除してもいいですか？", ui.Messages);
                Assert.Equal(new[] { "B.DAT>出荷$", "C.DAT>出荷$", "D.DAT>Sheet2$" }, Listed(Open(ui)));
            }
        }

        [Fact]
        public void EndWithNoEntriesRemovesTheSettingsFile()
        {
            using (Ui ui = new Ui())
            {
                Saved(ui, "A.DAT");
                SetDataBaseForm form = Open(ui);
                Select(form, 0);
                // The confirmation has no queued answer and so is accepted.
                Ui.Click(form, "tpDelBtn");
                Ui.Click(form, "tpEndBtn");

                Assert.True(form.IsDisposed);
                // With no entries left, 終了 leaves no settings file behind rather than an empty
                // one.
                Assert.False(File.Exists(Settings(ui)));
            }
        }

        [Fact]
        public void SaveFailureKeepsTheFormOpen()
        {
            using (Ui ui = new Ui())
            {
                // The settings path lies in a folder that does not exist, so saving at 終了 fails.
                // ExcelFlg stays unset, so every schema row is listed, 出荷$ among them.
                SetDataBaseForm form = new SetDataBaseForm(Program.Connect(ui.Copy("ship.xlsx")), Path.Combine(ui.Dir, "none", "rx.xml"));
                form.Show();
                ui.Then(Register("A.DAT", "出荷$"));
                Ui.Click(form, "tpAddBtn");
                Ui.Click(form, "tpEndBtn");

                Assert.True(form.Visible);
                // The two messages are the TourokuForm and the save warning.
                Assert.Equal(2, ui.Messages.Count);
            }
        }

        [Fact]
        public void TwentyFirstAddWarnsAndAddsNothing()
        {
            using (Ui ui = new Ui())
            {
                Saved(ui, Enumerable.Range(1, 20).Select(i => "F" + i + ".DAT").ToArray());
                SetDataBaseForm form = Open(ui);
                Ui.Click(form, "tpAddBtn");

                // Twenty entries fill the list. The next 追加 shows the limit warning and leaves the
                // list at 20.
                Assert.Equal("登録は最大20までです", ui.Messages.Last());
                Assert.Equal(20, Listed(form).Length);
            }
        }

        [Fact]
        public void 登録WithoutNameOrSheetWarnsAndStoresNothing()
        {
            using (Ui ui = new Ui())
            {
                SetDataBaseForm form = Open(ui);
                ui.Then(f =>
                {
                    // Inside the dialog each warning is its own modal box, answered OK by default.
                    // The order of messages shows that the name is checked before the sheet.
                    Ui.Click(f, "登録Btn");
                    Ui.Get<TextBox>(f, "BhtFileTB").Text = "A.DAT";
                    Ui.Click(f, "登録Btn");
                    Ui.Click(f, "取消Btn");
                });
                Ui.Click(form, "tpAddBtn");

                Assert.Equal(new[] { "TourokuForm", "BHTファイル名を入力してください", "保存Excelｼｰﾄを選択してください" }, ui.Messages);
                Assert.Empty(Listed(form));
            }
        }

        [Fact]
        public void SettingsFileOfAnotherTypeLoadsNothing()
        {
            using (Ui ui = new Ui())
            {
                File.WriteAllText(Settings(ui), "<RxCommit Type=\"other\"><RxCommitDat BhtFName=\"A.DAT\" TableName=\"出荷$\" /></RxCommit>");
                SetDataBaseForm form = Open(ui);

                // A file of another type gives one message and loads no entry.
                Assert.Single(ui.Messages);
                Assert.Empty(Listed(form));
            }
        }
    }
}

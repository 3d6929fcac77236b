/*
 * Drives 送信情報設定 on a TxInfo by setting its controls directly and clicking its buttons. The result
 * is read either from the form's SetDat or from the .flda file it saves, deserialized with
 * XmlSerializer as a TxInfo. SetDat follows each box as it changes. The source is taken by Enter
 * in the source box, by choosing the format, or at 保存. Each test uses a fresh folder, so any .flda
 * file found there was written by that test.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using SetData;
using SetSendInfo;
using Xunit;

namespace Tests
{
    public class SendSettingsTests
    {
        // As the example opens it: on a new TxInfo.
        static 送信情報設定 Open()
        {
            return Open(new TxInfo());
        }

        static 送信情報設定 Open(TxInfo sd)
        {
            送信情報設定 form = new 送信情報設定(sd);
            form.Show();
            return form;
        }

        static void Type(Form form, string box, string text)
        {
            Ui.Get<TextBox>(form, box).Text = text;
        }

        static void Format(Form form, int index)
        {
            // Index 1 is saved as DatType 1. Index 4, the format that reads workbooks, is saved as
            // DatType 4.
            Ui.Get<ComboBox>(form, "送信ﾃﾞｰﾀ形式CB").SelectedIndex = index;
        }

        // The source is taken with Enter.
        static void Enter(Form form)
        {
            // The key handler is private, so it is invoked by reflection with no sender, as a
            // Return key-up would reach it.
            Ui.Call(form, "送信ﾃﾞｰﾀTB_KeyUp", null, new KeyEventArgs(Keys.Return));
        }

        static TxInfo Saved(string path)
        {
            using (StreamReader r = File.OpenText(path))
            {
                // The .flda file is a serialized TxInfo, so it reads back as one.
                return (TxInfo)new XmlSerializer(typeof(TxInfo)).Deserialize(r);
            }
        }

        [Fact]
        public void TextFormatSavesFldaBesideTheSource()
        {
            using (Ui ui = new Ui())
            {
                string source = Path.Combine(ui.Dir, "data.csv");
                File.WriteAllText(source, "a,b,c");
                送信情報設定 form = Open();
                Format(form, 1);
                Type(form, "送信ﾃﾞｰﾀTB", source);
                Enter(form);
                Type(form, "BhtFileTB", "DATA.TXT");
                Type(form, "BhtFldTB", "3");
                // BFTB holds the width boxes. Box 2 is the third field while the list is not
                // scrolled.
                Ui.Get<TextBox[]>(form, "BFTB")[2].Text = "12";
                Ui.Click(form, "保存Btn");

                Assert.True(form.IsDisposed);
                // The settings file takes the terminal file name without its extension, adds
                // .flda, and sits in the source's folder. DATA.TXT beside data.csv gives
                // DATA.flda.
                TxInfo saved = Saved(Path.Combine(ui.Dir, "DATA.flda"));
                Assert.Equal(1, saved.DatType);
                Assert.Equal(source, saved.DatSouce);
                Assert.Equal("DATA.TXT", saved.BhtFName);
                Assert.Equal(3, saved.BhtFldCount);
                // Widths start at 1. Only the third was changed, and the fourth, past the field
                // count, keeps its start value.
                Assert.Equal(new short[] { 1, 1, 12, 1 }, saved.BhtFldLen.Take(4));
            }
        }

        [Fact]
        public void ExcelSourceListsSheetsAndColumnsAndSavesTheMapping()
        {
            using (Ui ui = new Ui())
            {
                string source = ui.Copy("ship.xlsx");
                送信情報設定 form = Open();
                Type(form, "送信ﾃﾞｰﾀTB", source);
                Format(form, 4);
                Enter(form);
                ComboBox[] columns = Ui.Get<ComboBox[]>(form, "TFCB");
                Assert.Equal(new object[] { "出荷$", "Sheet2$" }, Ui.Get<ListBox>(form, "TableLB").Items.Cast<object>());
                // Each column box lists a first entry for ignoring the field, then the sheet's
                // columns in order.
                Assert.Equal(new object[] { "ﾃﾞｰﾀを無視する", "伝票No", "品番", "数量" }, columns[0].Items.Cast<object>());

                Type(form, "BhtFldTB", "2");
                columns[0].SelectedIndex = 0;
                columns[1].SelectedIndex = 3;
                Type(form, "BhtFileTB", "SHIP.DAT");
                Ui.Click(form, "保存Btn");

                Assert.Empty(ui.Messages);
                TxInfo saved = Saved(Path.Combine(ui.Dir, "SHIP.flda"));
                Assert.Equal(4, saved.DatType);
                Assert.Equal("出荷$", saved.TableName);
                // The stored column is the box index minus one. Index 0 saves -1 for an ignored
                // field, and index 3 (数量) saves 2, the third column counted from 0.
                Assert.Equal(new short[] { -1, 2 }, saved.TableFld.Take(2));
            }
        }

        [Fact]
        public void SaveTakesATypedSourceWithoutEnter()
        {
            using (Ui ui = new Ui())
            {
                string source = Path.Combine(ui.Dir, "data.csv");
                File.WriteAllText(source, "a,b,c");
                送信情報設定 form = Open();
                Type(form, "送信ﾃﾞｰﾀTB", source);
                Type(form, "BhtFileTB", "DATA.TXT");
                Ui.Click(form, "保存Btn");

                // Without Enter or a chosen format, 保存 still takes the typed source.
                Assert.Equal(source, Saved(Path.Combine(ui.Dir, "DATA.flda")).DatSouce);
            }
        }

        [Fact]
        public void SheetsWithSpacesInTheirNamesAreListed()
        {
            using (Ui ui = new Ui())
            {
                送信情報設定 form = Open();
                Type(form, "送信ﾃﾞｰﾀTB", ui.Copy("spaced.xlsx"));
                Format(form, 4);

                // A sheet name with spaces is listed quoted, ending in "$'", and its columns are
                // read like any other sheet's.
                Assert.Equal(new object[] { "'出荷 一覧$'" }, Ui.Get<ListBox>(form, "TableLB").Items.Cast<object>());
                Assert.Equal(new object[] { "ﾃﾞｰﾀを無視する", "伝票No", "数量" }, Ui.Get<ComboBox[]>(form, "TFCB")[0].Items.Cast<object>());
            }
        }

        [Fact]
        public void StoredMappingIsPulledBackToTheColumnsRead()
        {
            using (Ui ui = new Ui())
            {
                // Field 11 took the fourth column of a wider table; 出荷$ has three.
                TxInfo sd = new TxInfo { DatType = 4, DatSouce = ui.Copy("ship.xlsx"), TableName = "出荷$", BhtFldCount = 11 };
                // TableFld holds zero-based column numbers, so 3 would be a fourth column.
                sd.TableFld[10] = 3;
                送信情報設定 form = Open(sd);
                Ui.Click(form, "DownBtn");
                // Reading the three columns of 出荷$ pulls the out-of-range 3 down to 2, the last
                // column. One DownBtn shows fields 2 to 11, so box 9 holds field 11, now on 数量.
                Assert.Equal(2, sd.TableFld[10]);
                Assert.Equal("数量", Ui.Get<ComboBox[]>(form, "TFCB")[9].SelectedItem);

                // With the source gone no column is read, and the mapping stays as stored.
                sd = new TxInfo { DatType = 3, DatSouce = Path.Combine(ui.Dir, "none.mdb"), BhtFldCount = 2 };
                sd.TableFld[0] = -1;
                Open(sd);
                // Both entries keep the values they had before the form opened.
                Assert.Equal(new short[] { -1, 1 }, sd.TableFld.Take(2));
            }
        }

        [Fact]
        public void AfterAWarningOnEnterTheOtherBoxesStillTakeChanges()
        {
            using (Ui ui = new Ui())
            {
                送信情報設定 form = Open();
                Type(form, "送信ﾃﾞｰﾀTB", Path.Combine(ui.Dir, "none.txt"));
                Enter(form);
                Type(form, "BhtFldTB", "3");
                Type(form, "BhtFileTB", "DATA.TXT");

                // Exactly one message, the missing-file warning. The count and name typed after it
                // still reach SetDat and the label.
                Assert.EndsWith("ファイルが存在しません", ui.Messages.Single());
                Assert.Equal(3, Ui.Get<TxInfo>(form, "SetDat").BhtFldCount);
                // The label follows the terminal file name: DATA.TXT gives DATA.flda.
                Assert.Equal("DATA.flda", Ui.Get<Label>(form, "設定ﾌｧｲﾙ").Text);
            }
        }

        [Fact]
        public void PastedTextThatIsNotANumberIsCleared()
        {
            using (new Ui())
            {
                送信情報設定 form = Open();
                TextBox width = Ui.Get<TextBox[]>(form, "BFTB")[0];
                TextBox count = Ui.Get<TextBox>(form, "BhtFldTB");
                width.Text = "12";
                width.Text = "1x";
                // Text that is not a number empties the box instead of being stored.
                count.Text = "abc";

                Assert.Equal(new[] { "", "" }, new[] { width.Text, count.Text });
                TxInfo sd = Ui.Get<TxInfo>(form, "SetDat");
                // SetDat keeps the last number taken. The width stays 12 from before "1x", and the
                // count stays at its start value of 1.
                Assert.Equal(12, sd.BhtFldLen[0]);
                Assert.Equal(1, sd.BhtFldCount);
            }
        }

        /// <summary>
        /// Each row pairs a format, a source and a name with the warning 保存 must give. The cases
        /// are no source, an .exe name, a workbook under a format that cannot send it, a
        /// non-workbook under the Excel format, and a workbook that cannot be opened.
        /// </summary>
        [Theory]
        [InlineData(0, "", "DATA.TXT", "送信ﾃﾞｰﾀﾌｧｲﾙを入力してください")]
        [InlineData(0, "data.txt", "DATA.EXE", "BHTファイル名の拡張子に .exe は使用できません")]
        [InlineData(0, "ship.xlsx", "DATA.TXT", "送信できないファイルです")]
        [InlineData(4, "data.txt", "DATA.TXT", "Excelファイルを指定してください")]
        [InlineData(4, "bad.xlsx", "DATA.TXT", "ﾃﾞｰﾀｿｰｽへの接続ｴﾗｰ")]
        public void ChecksWarnAndWriteNothing(int format, string source, string name, string warning)
        {
            using (Ui ui = new Ui())
            {
                ui.Copy("ship.xlsx");
                File.WriteAllText(Path.Combine(ui.Dir, "data.txt"), "a");
                File.WriteAllText(Path.Combine(ui.Dir, "bad.xlsx"), "not a workbook");
                送信情報設定 form = Open();
                // Every case runs in a folder with ship.xlsx, data.txt and bad.xlsx, so only the
                // source named in the row matters.
                Type(form, "送信ﾃﾞｰﾀTB", source == "" ? "" : Path.Combine(ui.Dir, source));
                Format(form, format);
                Type(form, "BhtFileTB", name);
                Ui.Click(form, "保存Btn");

                Assert.StartsWith(warning, ui.Messages.Last());
                Assert.True(form.Visible);
                // A rejected 保存 keeps the form open and writes no .flda file.
                Assert.Empty(Directory.GetFiles(ui.Dir, "*.flda"));
            }
        }

        [Fact]
        public void ArrowsScrollPastTenFieldsAndEditTheShownField()
        {
            using (new Ui())
            {
                送信情報設定 form = Open();
                Type(form, "BhtFldTB", "12");
                // Ten boxes are shown. With 12 fields, two steps down show fields 3 to 12, the
                // last, so DownBtn turns off.
                Ui.Click(form, "DownBtn");
                Ui.Click(form, "DownBtn");
                Assert.Equal("3", Ui.Get<Label[]>(form, "BFLabel")[0].Text);
                Assert.False(Ui.Get<Button>(form, "DownBtn").Enabled);
                // Box 9 is field 12 at this position, so its width lands at index 11. After one
                // step up, box 0 is field 2, at index 1.
                Ui.Get<TextBox[]>(form, "BFTB")[9].Text = "20";
                Ui.Click(form, "UpBtn");
                Assert.Equal("2", Ui.Get<Label[]>(form, "BFLabel")[0].Text);
                Ui.Get<TextBox[]>(form, "BFTB")[0].Text = "7";

                short[] widths = Ui.Get<TxInfo>(form, "SetDat").BhtFldLen;
                // Widths not typed keep 1, including index 12, which lies past the field count.
                Assert.Equal(new short[] { 1, 7, 1, 1, 1, 1, 1, 1, 1, 1, 1, 20, 1 }, widths.Take(13));
            }
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsks()
        {
            // Answers queued for the two close questions the second form asks: No first, then Yes.
            using (Ui ui = new Ui().Then(Ui.Press(DialogResult.No), Ui.Press(DialogResult.Yes)))
            {
                送信情報設定 form = Open();
                Ui.Click(form, "取消Btn");
                Assert.True(form.IsDisposed);
                // A form with no change closes without asking.
                Assert.Empty(ui.Messages);

                form = Open();
                Type(form, "BhtFileTB", "DATA.TXT");
                Ui.Click(form, "取消Btn");
                // After a change, 取消 asks first. No keeps the form open, and Yes on the next 取消
                // closes it.
                Assert.True(form.Visible);
                Ui.Click(form, "取消Btn");
                Assert.True(form.IsDisposed);
                Assert.Equal(new[] { "変更しました。保存しないで終了しますか？", "変更しました。保存しないで終了しますか？" }, ui.Messages);
            }
        }
    }
}

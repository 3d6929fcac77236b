/*
 * Keeps the receive settings as an XML file whose root RxCommit carries a Type attribute. Each
 * entry is one RxCommitDat element holding the terminal file name and the table name. Save writes
 * the first count entries of an array. Load reads them back in file order into an array of fixed
 * size, and accepts only a file whose Type matches the one it is given, so both calls must pass
 * the same fileType.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace SetData
{
    /// <summary>
    /// Reads and writes the receive settings file, kept as XML.
    /// </summary>
    public static class Module1
    {
        //読込：読み取った設定数を返す
        public static int Load(string fileType, string path, RxCommitDat[] dat)
        {
            int i = 0;

            // A missing file is not an error: it means there are no entries yet, and no message is
            // shown.
            if (!System.IO.File.Exists(path))
            {
                return 0;
            }
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(path);
            }
            catch (Exception)
            {
                // A file that is not well-formed XML is then handled like a file of the wrong
                // type.
                doc = null;
            }
            if (doc == null || doc.DocumentElement.GetAttribute("Type") != fileType)
            {
                MessageBox.Show(path + "\r\nは " + fileType + " のファイルではありません", fileType,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
            // GetElementsByTagName matches RxCommitDat at any depth, in document order. An absent
            // attribute is read as an empty string.
            foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("RxCommitDat"))
            {
                // Entries beyond dat.Length are dropped, so the return value never exceeds the
                // array size.
                if (i >= dat.Length)
                {
                    break;
                }
                dat[i].BhtFName = e.GetAttribute("BhtFName");
                dat[i].TableName = e.GetAttribute("TableName");
                i++;
            }
            return i;
        }

        //保存：先頭から count 件
        public static bool Save(string fileType, string path, RxCommitDat[] dat, int count)
        {
            try
            {
                XmlWriterSettings ws = new XmlWriterSettings();
                ws.Indent = true;
                // XmlWriter.Create replaces any file already at path. The using block closes the
                // writer before true is returned.
                using (XmlWriter w = XmlWriter.Create(path, ws))
                {
                    w.WriteStartElement("RxCommit");
                    w.WriteAttributeString("Type", fileType);
                    // count must not exceed dat.Length. A count of 0 writes a root with no
                    // entries.
                    for (int i = 0; i < count; i++)
                    {
                        w.WriteStartElement("RxCommitDat");
                        w.WriteAttributeString("BhtFName", dat[i].BhtFName);
                        w.WriteAttributeString("TableName", dat[i].TableName);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a folder that does not exist, is reported and turned into
                // false rather than thrown.
                MessageBox.Show(path + "\r\nに保存できません\r\n" + e.Message, fileType,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
    }
}

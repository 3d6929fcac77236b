using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SetData
{
    /// <summary>
    /// One send setting, edited by 送信情報設定 and saved as NAME.flda (XML).
    /// </summary>
    public class TxInfo
    {
        public int DatType;             // 送信ﾃﾞｰﾀ形式 0:固定長 1:CSV 2:引用符CSV 3:Access 4:Excel
        public string DatSouce = "";    // 送信ﾃﾞｰﾀﾌｧｲﾙ or ﾃﾞｰﾀｿｰｽ
        public string BhtFName = "";    // BHTﾌｧｲﾙ名
        public int BhtFldCount = 1;     // ﾌｨｰﾙﾄﾞ数
        public short[] BhtFldLen = new short[30];   // ﾌｨｰﾙﾄﾞ桁数
        public short[] TableFld = new short[30];    // ﾃｰﾌﾞﾙﾌｨｰﾙﾄﾞNo (-1:無視)
        public string TableName = "";   // 送信ﾃｰﾌﾞﾙ名
        public string TxFolder = "";    // 送信ﾃﾞｰﾀﾌｫﾙﾀﾞ

        public TxInfo()
        {
            for (int i = 0; i < 30; i++)
            {
                BhtFldLen[i] = 1;
                TableFld[i] = (short)i;
            }
        }

        public bool Save(string path)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(path))
                {
                    new XmlSerializer(typeof(TxInfo)).Serialize(sw, this);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(path + "\r\nに保存できません\r\n" + e.Message, "送信情報設定",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
    }
}

namespace SetData
{
    /// <summary>
    /// One receive setting: the terminal file and the table or sheet that keeps its data.
    /// </summary>
    public class RxCommitDat
    {
        public string BhtFName = "";
        public string TableName = "";
    }
}

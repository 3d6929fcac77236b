namespace JalraLin
{
	/// <summary>
	/// Communication settings shared between the host and its dialogs.
	/// </summary>
	public class 通信情報CL
	{
		public string 通信ﾎﾟｰﾄ;
		public int 通信ｽﾋﾟｰﾄﾞ;
	}
}

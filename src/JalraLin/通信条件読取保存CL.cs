using Microsoft.Win32;

namespace JalraLin
{
	/// <summary>
	/// Saves the communication settings in the current user's registry under Software\DalbeRia.
	/// </summary>
	public class 通信条件読取保存CL
	{
		public void PutPortSpeed(string port, int speed)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\DalbeRia"))
			{
				key.SetValue("通信ﾎﾟｰﾄ", port);
				key.SetValue("通信ｽﾋﾟｰﾄﾞ", speed);
			}
		}
	}
}

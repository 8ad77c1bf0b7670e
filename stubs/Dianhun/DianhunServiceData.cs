// Stand-in for Dianhun.DianhunServiceData (Dianhun customer support SDK): who asks for the support page.
namespace Dianhun
{
	public class DianhunServiceData
	{
		public string AreaID;
		public int GameID;
		public int Level;
		public string NickName;
		public string UserID;
		public string SecretKey;
	}
}

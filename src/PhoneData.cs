/// <summary>
/// Fills MyData's identity fields with fixed test values, taking the version from GameData.oldVer.
/// </summary>
public class PhoneData
{
	/// <summary>
	/// 非安卓平台时的测试身份
	/// </summary>
	public static void initCeShi()
	{
		MyData.myUid = "ceshi001";
		MyData.gameVer = GameData.oldVer;
		MyData.gameCid = "ceshi";
		MyData.gameUid = "ceshi001";
		MyData.merchant = "ceshi";
	}
}

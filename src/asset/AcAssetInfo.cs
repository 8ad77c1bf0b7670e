/*
 * Describes one asset, either inside a loaded AssetBundle or as a file on disk.
 */
using UnityEngine;
#region AcAssetInfo
public class AcAssetInfo
{
	public string strFileName;
    public string strBundleName;
	public AssetBundle asset;
    public string strFilePath;

    /// <summary>
    /// Bundle form; strFilePath stays null.
    /// </summary>
    public AcAssetInfo(string strFileName, string strBundleName, AssetBundle asset)
	{
		this.strFileName  = strFileName;
        this.strBundleName = strBundleName;
        this.asset = asset;
    }

    /// <summary>
    /// Disk form, filled by AcFilePath; the bundle fields stay null.
    /// </summary>
    public AcAssetInfo(string strFilePath, string strFileName)
    {
        this.strFilePath = strFilePath;
        this.strFileName = strFileName;
    }
}
#endregion AcAssetInfo

/*
 * Scans a folder tree and indexes every file whose name carries one of the listed extensions,
 * keyed by the uppercased file name without its directory. CollectFilePath clears the index, adds
 * the top folder's files with AddFiles, then walks the subfolders through SubDirectorys, which
 * recurses and skips hidden folders. GetFileInfo then looks names up case-insensitively by
 * uppercasing them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

#region AcFilePath
public class AcFilePath
{
	#region Properties
	public Dictionary<string, AcAssetInfo> p_dicFileContains
	{
		get { return _dicFileContains; }
	}
	#endregion Properties

	#region Variables
    /// <summary>
    /// TypeCheck matches these as substrings, so an extension anywhere in the name counts.
    /// </summary>
    string[] _OBJECT_TYPE = new string[] { ".PREFAB", ".MAT", ".PNG", ".EXR", ".SHADER", ".TXT", ".BYTES"
    , ".XML", ".ASSET", ".MP3", ".TGA", ".ANIM", ".ASSET", ".NANI" };
    
    Dictionary<string, AcAssetInfo> _dicFileContains = new Dictionary<string, AcAssetInfo>();
	#endregion Variables
	
	public void CollectFilePath(string strFolder)
	{
		_dicFileContains.Clear();
		
		AddFiles(strFolder.ToUpper());
		SubDirectorys(strFolder.ToUpper());
	}

	public AcAssetInfo GetFileInfo(string strFileName)
	{
		AcAssetInfo assetInfo = null;
		string strFileNameUpper = strFileName.ToUpper();

        _dicFileContains.TryGetValue(strFileNameUpper, out assetInfo);
		return assetInfo;
	}
	
	void AddFiles(string dirPath)
	{
		string[] files = Directory.GetFiles(dirPath, "*.*", SearchOption.TopDirectoryOnly);
		
		for(int index = 0; index < files.Length; index++)
		{
			string strFileNameUpper = files[index].ToUpper();
			// Backslashes become forward slashes, so the stored paths use one separator.
			strFileNameUpper = strFileNameUpper.Replace('\\', '/');

            // Skipped only when the whole uppercased path splits into exactly two parts on '.', as
            // in "C:/A/FOLDER.META".
            if(strFileNameUpper.Contains(".META"))
            {
                string[] arrFile = strFileNameUpper.Split('.');
                if (arrFile.Length == 2)
                    continue;
            }
            
            string fileNameOnly = Path.GetFileName(strFileNameUpper).ToUpper();

            if (TypeCheck(fileNameOnly) == false)
                continue;
            
            // File names must be unique across all folders; a second file with the same name is
            // logged and the first one is kept.
            if(_dicFileContains.ContainsKey(fileNameOnly) == false)
				_dicFileContains.Add(fileNameOnly, new AcAssetInfo(strFileNameUpper, fileNameOnly));
			else
			{
				AcLogger.LogError(" Error !!!!!! ( Overlap file " + strFileNameUpper + " )");
			}
		}	
	}
	
	void SubDirectorys(string dirPath)
	{
		string[] subDirs = Directory.GetDirectories(dirPath);
		
		foreach( string subDirPath in subDirs )
		{
            var attri = new DirectoryInfo(subDirPath).Attributes;
            // Hidden folders and everything beneath them are not scanned.
            if ((attri & FileAttributes.Hidden) == FileAttributes.Hidden)
                continue;

            AddFiles(subDirPath);
			SubDirectorys(subDirPath);
		}	
	}

    bool TypeCheck(string file_name)
    {
        for(int i = 0; i < _OBJECT_TYPE.Length; ++i)
        {
            if (file_name.Contains(_OBJECT_TYPE[i]))
                return true;
        }

        return false;
    }
}
#endregion AcFilePath

/*
 * Loads one XML document from a Resources text asset or from a file under persistentDataPath, then
 * hands out wrapped elements. Load must succeed before GetRootChild, or the null document throws.
 */
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// 게임에 포함된 XML 설정 파일 (Resources의 텍스트, 아니면 기기의 파일)
/// </summary>
public class AcXml
{
    private XmlDocument _document;

    public bool Load(string fileName, bool isResource)
    {
        string text;
        if (isResource)
        {
            // Resources names drop the extension, so config.xml loads the asset named config.
            TextAsset asset = Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(fileName));
            text = asset != null ? asset.text : null;
        }
        else
        {
            string path = Path.Combine(Application.persistentDataPath, fileName);
            text = File.Exists(path) ? File.ReadAllText(path) : null;
        }

        if (string.IsNullOrEmpty(text))
        {
            AcLogger.LogWarning("[AcXml.Load] {0} is empty", fileName);
            return false;
        }

        _document = new XmlDocument();
        // Malformed text throws from LoadXml instead of returning false.
        _document.LoadXml(text);
        return true;
    }

    public AcXmlNode GetRootChild(string name)
    {
        // Returns the root itself when its name matches, else its first direct child of that name.
        // That child may be null inside the wrapper.
        return new AcXmlNode(_document.DocumentElement.Name == name ? _document.DocumentElement : _document.DocumentElement[name]);
    }
}

using System.Xml;

/// <summary>
/// XML 요소 하나: 속성 값을 읽는다.
/// </summary>
public class AcXmlNode
{
    public XmlElement p_xmlElement { get; private set; }

    public AcXmlNode(XmlElement element)
    {
        p_xmlElement = element;
    }

    // 속성이 있으면 value에 넣고 true
    public bool GetAttr(string name, ref string value)
    {
        if (p_xmlElement == null || !p_xmlElement.HasAttribute(name))
            return false;
        value = p_xmlElement.GetAttribute(name);
        return true;
    }
}

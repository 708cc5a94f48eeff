using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// One element: its tag, attributes, child elements and text.
/// </summary>
public class XMLNode
{
	public string tagName;

	public Dictionary<string, string> attributes = new Dictionary<string, string>();

	public ArrayList children = new ArrayList();

	public string cdata = string.Empty;
}

public class XMLReader
{
	/// <summary>
	/// Returns the document node; its first child is the root element.
	/// </summary>
	public XMLNode read(string content)
	{
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(content);
		XMLNode document = new XMLNode();
		document.tagName = xmlDoc.Name;
		document.children.Add(this.ReadElement(xmlDoc.DocumentElement));
		return document;
	}

	private XMLNode ReadElement(XmlElement element)
	{
		XMLNode node = new XMLNode();
		node.tagName = element.Name;
		foreach (XmlAttribute attribute in element.Attributes)
		{
			node.attributes[attribute.Name] = attribute.Value;
		}
		foreach (XmlNode child in element.ChildNodes)
		{
			if (child is XmlElement)
			{
				node.children.Add(this.ReadElement((XmlElement)child));
			}
			else if (child is XmlText || child is XmlCDataSection)
			{
				node.cdata += child.Value;
			}
		}
		return node;
	}
}

/*
 * Creates an empty XML file with a given root element, and parses XML text assets from Resources
 * into documents.
 */
using UnityEngine;
using System.Xml;

public sealed class XmlLoader
{
	public static void CreateXml(string savePath, string root)
	{
		XmlDocument document = new XmlDocument();
		document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", "yes"));
		document.AppendChild(document.CreateNode(XmlNodeType.Element, root, string.Empty));

		document.Save(savePath);
	}

	public static XmlDocument Read(string filePath)
	{
		// filePath is a Resources path without an extension; Load returns null when no asset
		// matches.
		TextAsset textAsset = Resources.Load<TextAsset>(filePath);
		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;
		document.LoadXml(textAsset.text);

		return document;
	}
}

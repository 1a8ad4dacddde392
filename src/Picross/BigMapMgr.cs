/*
 * Singleton that, on Awake, builds the big-map entry list from the bundled Xml/BigMap resource,
 * choosing the text subtree that matches the SettingMgr language, with Korean as the fallback.
 * Each child element that has attributes becomes one BigMapData, paired by position with the black
 * sprite of the same index; color sprites are looked up by index through GetColorSprite.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace Picross
{
	public class BigMapMgr : MonoSingleton<BigMapMgr>
	{
		const string XML_PATH = "Xml/BigMap";

		//여기다가 다 넣어줌...
		[SerializeField] Sprite[] _BlackSprites;
		[SerializeField] Sprite[] _ColorSprites;

		public int CurPage { get; set; }
		public List<BigMapData> BigMapDatas { get; private set; }

		void Awake()
		{
			if (!InstanceCheck()) return;

			ReadMap();
		}

		public void ReadMap()
		{
			// Each call starts a fresh list, so re-reading replaces the earlier entries.
			BigMapDatas = new List<BigMapData>();

			string selectedPath = "./kor";
			if (SettingMgr.LANGUAGE == Language.English)
			{
				selectedPath = "./eng";
			}
			else if (SettingMgr.LANGUAGE == Language.日本語)
			{
				selectedPath = "./jap";
			}

			XmlDocument document = XmlLoader.Read(XML_PATH);
			XmlNodeList nodes = document.DocumentElement.ChildNodes;
			int nodesCount = nodes.Count;
			for (int nodeIndex = 0; nodeIndex < nodesCount; nodeIndex++)
			{
				XmlNode node = nodes[nodeIndex];
				if (node.Attributes == null)
				{
					continue;
				}

				// The element's first child holds one node per language; that node's first
				// attribute and its inner text become the entry's two strings.
				XmlNode language = node.FirstChild.SelectSingleNode(selectedPath);
				int monthImage = Convert.ToInt32(node.Attributes[1].InnerText);

				// The current list count picks the sprite, so the Nth kept element pairs with
				// _BlackSprites[N].
				BigMapDatas.Add(new BigMapData(_BlackSprites[BigMapDatas.Count].texture, language.Attributes[0].Value, language.InnerText, monthImage));
			}
		}

		public Sprite GetColorSprite(int idx)
		{
			return _ColorSprites[idx];
		}

		public Sprite GetBlackSprite(int idx)
		{
			return _BlackSprites[idx];
		}
	}
}

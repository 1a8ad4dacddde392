/*
 * Singleton that owns the registry of every MapData, tracks which maps are completed, and persists
 * in-progress puzzles. Completion is a bit array indexed by map number, stored Base64-encoded in
 * PlayerPrefs and, when the player is signed in, also sent to cloud storage. On Start the local
 * bits are loaded, cloud bits are merged in by OR once their load finishes, and the saved-map XML
 * under persistentDataPath is read to set IsSaved flags. Maps must already be registered through
 * AddMapData before Start, because loading sizes and indexes by MAP_COUNT and list_MapInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One saved cell of an in-progress puzzle: its index within the map and an integer state, written
/// as the CellIdx and CellState attributes.
/// </summary>
public struct CellSaveInfo
{
	public int _idx;
	public int _state;

	public CellSaveInfo(int idx, int state)
	{
		this._idx = idx;
		this._state = state;
	}
};

namespace Picross
{
	public class MapMgr : MonoSingleton<MapMgr>
	{
		/// <summary>
		/// Static counter shared by every MapMgr instance; it counts registered maps and supplies
		/// each new map's NUMBER.
		/// </summary>
		static short MAP_COUNT;
		/// <summary>
		/// Completed-map tally, raised as completion bits are found or saved; IsAllClear compares
		/// it with MAP_COUNT.
		/// </summary>
		int _completeCount;
		/// <summary>
		/// LoadSavedMap replaces this with the full path by prepending persistentDataPath.
		/// </summary>
		string _dataPath = "/SaveData.xml";
		XmlDocument _document;
		/// <summary>
		/// Indexed by map NUMBER, because AddMapData appends in the same order it hands out
		/// numbers.
		/// </summary>
		public List<MapData> list_MapInfo = new List<MapData>(1800);

		/// <summary>
		/// Bit i is set when map NUMBER i is completed.
		/// </summary>
		BitArray _localCompleteData;
		/// <summary>
		/// Stays null unless a cloud load returns non-empty data.
		/// </summary>
		BitArray _cloudCompleteData;

		public int CompleteCount => _completeCount;

		public MapData CurMapData { get; set; }
		public bool IsCurMapComplete { get; set; }


		/// <summary>
		/// Local bits load first so the cloud merge can skip maps already counted locally; the
		/// cloud coroutine may finish after LoadSavedMap has run.
		/// </summary>
		void Start()
		{
			if (!InstanceCheck()) return;

			LoadLocalCompleteData();
			if (GPGSMgr.Instance.IsAuthenticated)
			{
				StartCoroutine(LoadCloudCompleteData());
			}
			LoadSavedMap();
		}

		/// <summary>
		/// Called from MapData's constructor; returns the count before incrementing, so the first
		/// map gets 0, the next 1, and so on.
		/// </summary>
		public short AddMapData(MapData mapData)
		{
			list_MapInfo.Add(mapData);
			return MAP_COUNT++;
		}

		/// <summary>
		/// Converts the top-left DataRect to Unity's bottom-left texture coordinates, with a
		/// centered pivot. Example: atlas height 1024, y 0, size 10 gives a 10x10 rect starting at
		/// y 1014.
		/// </summary>
		public Sprite CreateSprite(MapData mapData)
		{
			Rect rect = new Rect(mapData.DATA_RECT.x, mapData.TOTAL_TEXTURE2D.height - (mapData.DATA_RECT.y + mapData.DATA_RECT.size),
									mapData.DATA_RECT.size, mapData.DATA_RECT.size);
			return Sprite.Create(mapData.TOTAL_TEXTURE2D, rect, Vector2.one * 0.5f);
		}

		/// <summary>
		/// GetPixels returns the block left to right, bottom to top, so row 0 of the resulting grid
		/// is the block's bottom row.
		/// </summary>
		public void GetMapColors(Texture2D totalTexture2D, DataRect dataRect, out Color[,] colors)
		{
			int x = dataRect.x;
			int y = dataRect.y;
			int size = dataRect.size;
			Color[] _1DColors = totalTexture2D.GetPixels(x, totalTexture2D.height - (y + size), size, size);

			OneDimensionalColorToTwoDimensionalColor(ref _1DColors, out colors, size);
		}

		void OneDimensionalColorToTwoDimensionalColor(ref Color[] colors, out Color[,] newColors, int size)
		{
			newColors = new Color[size, size];
			for (int row = 0; row < size; row++)
			{
				for (int col = 0; col < size; col++)
				{
					// Row-major unpacking: for size 3, flat index 5 lands at [1,2].
					newColors[row, col] = colors[row * size + col];
				}
			}
		}

		/// <summary>
		/// The callback keeps the bits only for non-empty data, and the merge runs only after the
		/// cloud load routine has finished.
		/// </summary>
		IEnumerator LoadCloudCompleteData()
		{
			yield return StartCoroutine(GPGSCloudDataMgr.Instance.LoadFromCloudRoutin(data =>
			{
				if (data != null && data.Length > 0)
				{
					_cloudCompleteData = new BitArray(data);
				}
			}));

			if (_cloudCompleteData != null)
			{
				SetCompleteDataInCloud();
			}
		}

		void LoadLocalCompleteData()
		{
			string str = PlayerPrefs.GetString("LocalCompleteData", string.Empty);
			if (str == string.Empty)
			{
				// Rounds the map count up to whole bytes: 18 maps gives ((18-1)/8+1)*8 = 24 bits.
				int bitCount = ((MAP_COUNT - 1) / 8 + 1) * 8;
				_localCompleteData = new BitArray(bitCount);
			}
			else
			{
				// Decodes the bytes written by SaveCompleteData, then applies flags and count from
				// them.
				_localCompleteData = new BitArray(ConvertUtill.StringToByte(str));
				SetCompleteData();
			}
		}

		void ByteORCalculation()
		{
			// BitArray.Or changes the local array in place and returns it; both arrays must have
			// the same length or it throws.
			_localCompleteData = _localCompleteData.Or(_cloudCompleteData);
		}

		void SetCompleteDataInCloud()
		{
			if (_cloudCompleteData == null)
			{
				return;
			}

			// Counts only maps set in the cloud but not locally, since SetCompleteData has already
			// counted the local ones; the OR afterwards makes the local array hold both.
			for (int i = 0; i < MAP_COUNT; i++)
			{
				if (_cloudCompleteData[i])
				{
					if (_localCompleteData[i]) continue;

					list_MapInfo[i].IsCompleted = true;
					_completeCount++;
				}
			}
			//서로 or 연산을 취한다.
			ByteORCalculation();
		}

		void SetCompleteData()
		{
			if (_localCompleteData == null)
			{
				return;
			}

			// Bits past MAP_COUNT, the byte padding, are not read.
			for (int i = 0; i < MAP_COUNT; i++)
			{
				if (_localCompleteData[i])
				{
					list_MapInfo[i].IsCompleted = true;
					_completeCount++;
				}
			}
		}

		/// <summary>
		/// Sets the bit, packs all bits into bytes, stores them as Base64 in PlayerPrefs and, if
		/// signed in, uploads the same bytes.
		/// </summary>
		public void SaveCompleteData(int mapIdx)
		{
			_localCompleteData[mapIdx] = true;
			// Example: 24 bits gives (24-1)/8+1 = 3 bytes.
			int byteLength = (_localCompleteData.Length - 1) / 8 + 1;
			byte[] bits = new byte[byteLength];
			_localCompleteData.CopyTo(bits, 0);

			string localData = ConvertUtill.ByteToString(bits);
			PlayerPrefs.SetString("LocalCompleteData", localData);
			if (GPGSMgr.Instance.IsAuthenticated)
			{
				GPGSCloudDataMgr.Instance.SaveToCloud(bits);
			}
			
			list_MapInfo[mapIdx].IsCompleted = true;
			_completeCount++;
		}

		/// <summary>
		/// On first play creates a file with an empty SaveDatas root; then loads it and flags each
		/// saved map using the MapIdx in its element's first attribute.
		/// </summary>
		public void LoadSavedMap()
		{
			_dataPath = Application.persistentDataPath + _dataPath;
			if (SettingMgr.GetFirstPlay())
			{
				XmlLoader.CreateXml(_dataPath, "SaveDatas");
			}

			_document = new XmlDocument();
			// A null resolver keeps the loader from fetching external resources such as DTDs.
			_document.XmlResolver = null;
			_document.Load(_dataPath);
			XmlNodeList nodeList = _document.DocumentElement.ChildNodes;
			if (nodeList == null)
			{
				return;
			}

			foreach (XmlElement el in nodeList)
			{
				list_MapInfo[Convert.ToInt32(el.Attributes[0].Value)].IsSaved = true;
			}
		}

		/// <summary>
		/// Creates or updates the map's SaveData element in memory only; unlike the cell overload,
		/// it does not write the file.
		/// </summary>
		public void SaveMap(int mapIdx, int hintCount, int lifeCount)
		{
			XmlNode saveMap = _document.DocumentElement.SelectSingleNode("./SaveData[@MapIdx = '" + mapIdx + "']");
			if (saveMap == null)
			{
				XmlElement element = _document.CreateElement("SaveData");
				XmlAttribute attribute = _document.CreateAttribute("MapIdx");
				attribute.Value = mapIdx.ToString();
				element.Attributes.Append(attribute);
				attribute = _document.CreateAttribute("IsAutoCheck");
				element.Attributes.Append(attribute);
				attribute = _document.CreateAttribute("HintCount");
				element.Attributes.Append(attribute);
				attribute = _document.CreateAttribute("lifeCount");
				element.Attributes.Append(attribute);
				saveMap = _document.DocumentElement.AppendChild(element);
			}
			// Attributes are addressed by position here and when reading back, so the creation
			// order MapIdx, IsAutoCheck, HintCount, lifeCount must stay fixed.
			saveMap.Attributes[1].Value = MonoSingleton<SettingMgr>.Instance.UseAutoCheck.ToString();
			saveMap.Attributes[2].Value = hintCount.ToString();
			saveMap.Attributes[3].Value = lifeCount.ToString();
		}

		/// <summary>
		/// Same as the other overload, then adds or updates one Cell child and saves the whole
		/// document to disk.
		/// </summary>
		public void SaveMap(int mapIdx, CellSaveInfo saveInfo, int hintCount, int lifeCount)
		{
			XmlNode saveMap = _document.DocumentElement.SelectSingleNode("./SaveData[@MapIdx = '" + mapIdx + "']");
			if (saveMap == null)
			{
				XmlElement element = _document.CreateElement("SaveData");
				XmlAttribute attribute = _document.CreateAttribute("MapIdx");
				attribute.Value = mapIdx.ToString();
				element.Attributes.Append(attribute);
				attribute = _document.CreateAttribute("IsAutoCheck");
				element.Attributes.Append(attribute);
				attribute = _document.CreateAttribute("HintCount");
				element.Attributes.Append(attribute);
				attribute = _document.CreateAttribute("lifeCount");
				element.Attributes.Append(attribute);
				saveMap = _document.DocumentElement.AppendChild(element);
			}
			saveMap.Attributes[1].Value = MonoSingleton<SettingMgr>.Instance.UseAutoCheck.ToString();
			saveMap.Attributes[2].Value = hintCount.ToString();
			saveMap.Attributes[3].Value = lifeCount.ToString();

			string strCellIdx = saveInfo._idx.ToString();
			XmlNode saveCell = saveMap.SelectSingleNode("./Cell[@CellIdx = '" + strCellIdx + "']");
			if (saveCell == null)
			{
				XmlElement element = _document.CreateElement("Cell");
				XmlAttribute attribute = _document.CreateAttribute("CellIdx");
				attribute.Value = strCellIdx;
				element.Attributes.Append(attribute);
				attribute = _document.CreateAttribute("CellState");
				attribute.Value = saveInfo._state.ToString();
				element.Attributes.Append(attribute);
				saveCell = saveMap.AppendChild(element);
			}
			else
			{
				// CellIdx keeps the same value; only CellState actually changes.
				saveCell.Attributes["CellIdx"].Value = strCellIdx;
				saveCell.Attributes["CellState"].Value = saveInfo._state.ToString();
			}
			_document.Save(_dataPath);
			// Flags CurMapData, so CurMapData must be the map at mapIdx.
			CurMapData.IsSaved = true;
		}

		/// <summary>
		/// Restores the auto-check setting, returns hint and life counts through out parameters,
		/// and lists each Cell child as a (CellIdx, CellState) pair by attribute position. The
		/// current map must already have a SaveData element.
		/// </summary>
		public List<CellSaveInfo> GetSavedMapCellInfos(out int hintCount, out int lifeCount)
		{
			int mapIdx = CurMapData.NUMBER;
			XmlNode saveMap = _document.DocumentElement.SelectSingleNode("./SaveData[@MapIdx = '" + mapIdx + "']");
			MonoSingleton<SettingMgr>.Instance.InitAutoCheck(Convert.ToBoolean(saveMap.Attributes[1].Value));
			hintCount = Convert.ToInt32(saveMap.Attributes[2].Value);
			lifeCount = Convert.ToInt32(saveMap.Attributes[3].Value);
			XmlNodeList nodeList = saveMap.ChildNodes;
			int count = nodeList.Count;
			List<CellSaveInfo> list = new List<CellSaveInfo>(count);
			for (int idx = 0; idx < count; idx++)
			{
				list.Add(new CellSaveInfo(Convert.ToInt32(nodeList[idx].Attributes[0].Value), Convert.ToInt32(nodeList[idx].Attributes[1].Value)));
			}
			return list;
		}

		/// <summary>
		/// Clears the current map's saved flag even when no element exists, and returns the removed
		/// node so AddSavedMap can restore it.
		/// </summary>
		public XmlNode DeleteSavedMap()
		{
			int idx = CurMapData.NUMBER;
			XmlNode saveMap = _document.DocumentElement.SelectSingleNode("./SaveData[@MapIdx = '" + idx + "']");
			list_MapInfo[idx].IsSaved = false;
			if (saveMap == null)
			{
				return null;
			}
			_document.DocumentElement.RemoveChild(saveMap);
			_document.Save(_dataPath);
			return saveMap;
		}

		public XmlNode DeleteSavedMap(int idx)
		{
			XmlNode saveMap = _document.DocumentElement.SelectSingleNode("./SaveData[@MapIdx = '" + idx + "']");
			list_MapInfo[idx].IsSaved = false;
			if (saveMap == null)
			{
				return null;
			}
			_document.DocumentElement.RemoveChild(saveMap);
			_document.Save(_dataPath);
			return saveMap;
		}

		/// <summary>
		/// Puts back a node from this document, replacing any element with the same MapIdx, then
		/// saves.
		/// </summary>
		public void AddSavedMap(XmlNode _node)
		{
			XmlNode saveMap = _document.DocumentElement.SelectSingleNode("./SaveData[@MapIdx = '" + _node.Attributes[0].Value + "']");
			if (saveMap != null)
			{
				_document.DocumentElement.RemoveChild(saveMap);
			}
			_document.DocumentElement.AppendChild(_node);
			_document.Save(_dataPath);
		}

		public bool IsAllClear()
		{
			// True once the completed count reaches the registered map count.
			return MAP_COUNT <= _completeCount;
		}

		public void PlusCompleteCount()
		{
			_completeCount++;
		}

		public void MinusCompleteCount()
		{
			_completeCount--;
		}
	}
}

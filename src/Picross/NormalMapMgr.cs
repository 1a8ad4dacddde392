/*
 * Builds the normal puzzle set from the bundled Xml/picross resource at Awake and groups the maps
 * into stages. Each element with attributes yields a MapData cut from the shared atlas texture,
 * which also registers it with MapMgr, and is appended to the stage named by its 1-based stage
 * attribute. NormalMapStage wraps one stage's maps with bounds-checked access and completion
 * tallies; NormalMapMgr answers queries by 0-based stage index, and StageNum picks the stage that
 * GetCurMap reads from.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Picross
{
	public class NormalMapStage
	{
		public const int MAX_COUNT = 18;

		List<MapData> mapDatas = new List<MapData>();

		public MapData this[int index]
		{
			get
			{
				if (index < 0 || index >= mapDatas.Count)
				{
					throw new System.IndexOutOfRangeException();
				}

				return mapDatas[index];
			}
		}

		public void AddMapData(MapData mapData)
		{
			mapDatas.Add(mapData);
		}

		public int GetCompleteCount()
		{
			int result = 0;
			for (int i = 0; i < mapDatas.Count; i++)
			{
				if(mapDatas[i].IsCompleted)
				{
					result++;
				}
			}

			return result;
		}

		public bool IsComplete()
		{
			for (int i = 0; i < mapDatas.Count; i++)
			{
				if (!mapDatas[i].IsCompleted)
				{
					return false;
				}
			}

			return true;
		}
	}

	public class NormalMapMgr : MonoSingleton<NormalMapMgr>
	{
		public const int MAX_STAGE = 20;

		const string XML_PATH = "Xml/picross";

		[SerializeField] Texture2D _totalTexture2D;
		[SerializeField] Sprite[] _cupSprites;
		
		List<NormalMapStage> _normalMapStages = new List<NormalMapStage>();

		public int StageNum { get; set; }
		public int MaxStage
		{
			get
			{
				return _normalMapStages.Count;
			}
		}
		
		void Awake()
		{
			if (!InstanceCheck()) return;
			CreateMapData();
		}

		void CreateMapData()
		{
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
				// Attribute 2 holds "x,y,size" for the atlas region; attribute 3 is
				// comma-separated, and its third part is the name.
				string[] dataRectArr = node.Attributes[2].InnerText.Split(',');
				DataRect dataRect = new DataRect(Convert.ToInt16(dataRectArr[0]), Convert.ToInt16(dataRectArr[1]), Convert.ToInt16(dataRectArr[2]));
				string[] nameArr = node.Attributes[3].InnerText.Split(',');
				var data = new MapData(nameArr[2], dataRect, _totalTexture2D);
				
				int stage = Convert.ToInt32(node.Attributes[1].InnerText);
				// Adds at most one stage per element, so stage numbers must not skip: after stage
				// 2, a stage 4 element adds one slot and then indexes position 3, which does not
				// exist.
				if (_normalMapStages.Count < stage)
				{
					_normalMapStages.Add(new NormalMapStage());
				}
				_normalMapStages[stage - 1].AddMapData(data);
			}
		}

		public MapData GetCurMap(int index)
		{
			// StageNum is 0-based here, while the XML stage numbers start at 1.
			return _normalMapStages[StageNum][index];
		}

		public Sprite GetCupSprite(int index)
		{
			return _cupSprites[index];
		}

		public int GetStageCompleteCount(int index)
		{
			return _normalMapStages[index].GetCompleteCount();
		}

		/// <summary>
		/// Counts stages in which every map is completed.
		/// </summary>
		public int GetCompletedCount()
		{
			int result = 0;
			for(int i = 0; i < _normalMapStages.Count; i++)
			{
				if(_normalMapStages[i].IsComplete())
				{
					result++;
				}
			}
			return result;
		}
	}
}

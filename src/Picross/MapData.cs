/*
 * Describes one picross puzzle: its name, the square region it occupies in a shared atlas texture,
 * with x and y measured from the top-left in pixels, and save and completion flags. The normal
 * constructor registers the instance with MapMgr and keeps the returned sequence number; the
 * tutorial overload skips registration, so NUMBER stays 0. Sprite is built by MapMgr on first
 * access and cached afterwards.
 */
using UnityEngine;

namespace Picross
{
	public struct DataRect
	{
		public short x;
		public short y;
		public short size;

		public DataRect(short x, short y, short size)
		{
			this.x = x;
			this.y = y;
			this.size = size;
		}
	}

	public class MapData
	{
		public readonly short NUMBER;
		public readonly string NAME;
		public readonly DataRect DATA_RECT;
		public readonly Texture2D TOTAL_TEXTURE2D;

		Sprite sprite;

		//this is MapData for NormalMap
		public MapData(string name, DataRect dataRect, Texture2D totalTexture2D)
		{
			NUMBER = MapMgr.Instance.AddMapData(this); //get only number
			NAME = name;
			DATA_RECT = dataRect;
			TOTAL_TEXTURE2D = totalTexture2D;
		}

		//this is MapData for tutorial map
		public MapData(string name, DataRect dataRect, Texture2D totalTexture2D, bool howTo)
		{
			NAME = name;
			DATA_RECT = dataRect;
			TOTAL_TEXTURE2D = totalTexture2D;
		}

		public Sprite Sprite
		{
			get
			{
				return sprite == null ? sprite = MapMgr.Instance.CreateSprite(this) : sprite;
			}
		}

		public bool IsSaved { get; set; }

		public bool IsCompleted { get; set; }
	}
}

/*
 * Cuts a square texture into an N by N grid of equal square MapData tiles and reports when every
 * tile is finished. The constructor derives N and builds the grid. GetMapData reads a tile by
 * column and row. CheckCompleted remembers a positive result.
 */
using UnityEngine;

namespace Picross {
    /// <summary>
    /// 나눠진 맵들을 담고있는 그룹
    /// </summary>
    public class BigMapData {
        public readonly Texture2D TEXTURE2D;
        public readonly string MAP_NAME;
        public readonly string MAP_INFO;
        /// <summary>
        /// 한변의 크기
        /// </summary>
        public readonly int CELL_SIZE;

        public readonly int MAX_CHILD_COUNT;
        public bool IsCompleted;

        private MapData[,] _mapDatas;

        public BigMapData(Texture2D texture2D, string mapName, string mapInfo, int cellSize) {
            TEXTURE2D = texture2D;
            MAP_NAME = mapName;
            MAP_INFO = mapInfo;
            CELL_SIZE = cellSize;
            // Integer division over the width only, so the grid is treated as square. Width 100
            // with CELL_SIZE 20 gives 5, which means 25 tiles. Width 105 still gives 5, and the
            // last 5 pixels are left out.
            MAX_CHILD_COUNT = TEXTURE2D.width / CELL_SIZE;
            CreateChilds();
        }

        /// <summary>
        /// 작은 맵들 생성
        /// </summary>
        private void CreateChilds() {
            _mapDatas = new MapData[MAX_CHILD_COUNT, MAX_CHILD_COUNT];

            for (int y = 0; y < MAX_CHILD_COUNT; y++) {
                for (int x = 0; x < MAX_CHILD_COUNT; x++) {
                    string childName = "(" + x.ToString() + " , " + y.ToString() + ")";
                    // Each tile's pixel origin is its grid index times the cell size, cast to
                    // short; tile (2, 1) with size 20 starts at (40, 20).
                    DataRect rect = new DataRect((short)(x * CELL_SIZE), (short)(y * CELL_SIZE), (short)CELL_SIZE);
                    _mapDatas[y, x] = new MapData(childName, rect, TEXTURE2D);
                }
            }
        }

        public MapData GetMapData(int x, int y) {
            // The array is stored row first, so the arguments are swapped to [y, x].
            return _mapDatas[y, x];
        }

        /// <summary>
        /// 완료했는지 확인
        /// </summary>
        public bool CheckCompleted() {
            if (IsCompleted) {
                return true;
            }
            for (int y = 0; y < MAX_CHILD_COUNT; y++) {
                for (int x = 0; x < MAX_CHILD_COUNT; x++) {
                    if (!_mapDatas[y, x].IsCompleted) {
                        return false;
                    }
                }
            }
            // The assignment stores the result, so later calls return at the top without scanning
            // the grid again.
            return IsCompleted = true;
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 맵의 배경을 그려내는 컴포넌트 클래스
/// </summary>
[RequireComponent(typeof(Image))]
public class MapRenderer : MonoBehaviour
{
    [SerializeField] private LineMaker lineMaker;
    [SerializeField] private BoxCollider2D _mapArea; // 맵 영역 콜라이더
    [SerializeField] private ZoomController zoomController;

    private Image _image; // 그림 이미지

    private Picross.MapData _mapData; // 맵 데이터 정보

    private Texture2D _texture2D; // 이미지의 스프라이트에 쓰이는 텍스쳐
    private Color[,] _colors; // 정답 색을 기억해둔 2차원 배열 - 셀이 칠할 색이 정답인지를 가려내는 용도
    private readonly Color BASIC_COLOR = Color.gray;

    private Camera _mainCam;

    public float MapSize { get; private set; } // 맵의 크기 변수
    public float CellSize { get; private set; } // 1셀의 크기 변수
    public Vector3 CellScale { get; private set; } // 셀의 크기

    private Vector2 _localLeftBottomPos; // 맵의 중점을 0,0으로 봤을때의 왼쪽 아래 위치
    public int MaxCellCount { get; private set; } // 가로, 세로 셀의 갯수
    public RectTransform highlightCellImage;

    public void Init()
    {
        _mainCam = Camera.main;
        _image = GetComponent<Image>(); // 유니티 Image 컴포넌트 참조
        // Fixed at 480 local units whatever the grid size, so CellSize shrinks on larger maps.
        MapSize = 480; // 맵 사이즈 고정 - 아래쪽 UI를 넣기 위해 480으로 고정
        _mapData = Picross.MapMgr.Instance.CurMapData; // 맵 데이터 정보를 mapData 변수에 저장
        MaxCellCount = _mapData.DATA_RECT.size;  // 15x15의 배열에서는 가로-세로 셀의 갯수가 받아온 데이터에 의해 15로 초기화된다
        CellSize = MapSize / (MaxCellCount); // 맵 사이즈 / 셀의 최대값 = 셀 하나가 차지하는 크기
        // Cross scale is relative to a 5-cell grid, e.g. 15 cells gives a scale of 1/3.
        CellScale = Vector3.one * (5f / MaxCellCount);
        _localLeftBottomPos = Vector2.one * -(MapSize / 2f); // 정중앙이 0,0 이라고 봤을때 왼쪽 아래 위치
        CreateTextureAndSprite(); // 스프라이트 텍스쳐 생성, 그림 이미지에 스프라이트 텍스쳐를 통해 스프라이트 생성해서 넣어줌

        Picross.MapMgr.Instance.GetMapColors(_mapData.TOTAL_TEXTURE2D, _mapData.DATA_RECT, out _colors);

        AllClearTexture();

        lineMaker.CreateLine(MaxCellCount, MaxCellCount, CellSize);
    }

    // 현재 맵 정보에 맞게 스프라이트 텍스쳐 생성
    private void CreateTextureAndSprite()
    {
        // One texel per cell, so SetPixel(x, y) addresses a cell directly with y counted from the
        // bottom.
        _texture2D = new Texture2D(_mapData.DATA_RECT.size, _mapData.DATA_RECT.size); // 받아온 맵의 가로 세로 사이즈에 맞는 텍스쳐 생성
        // Point filtering keeps each upscaled texel a sharp square instead of blurring it into its
        // neighbours.
        _texture2D.filterMode = FilterMode.Point; // 텍스쳐 필터모드 설정, 작은 텍스쳐명은 도트로 처리해서 해상도가 낮아보이지 않도록 포인트로 설정
        _image.sprite = Sprite.Create(_texture2D, new Rect(0, 0, _mapData.DATA_RECT.size, _mapData.DATA_RECT.size), Vector2.one * 0.5f);
    }

    // 텍스쳐에 들어있는 색을 셀 좌표에 맞게 그려냄
    public void SetColorPixel(int x, int y)
    {
        _texture2D.SetPixel(x, y, _colors[y, x]);
    }

    //텍스쳐에 BasicColor를 셀 좌표에 맞게 그려냄
    public void SetBasicColorPixel(int x, int y)
    {
        _texture2D.SetPixel(x, y, BASIC_COLOR);
    }

    // 텍스쳐에 들어있는 색을 셀 좌표에 맞게 지워냄 (아무것도 그리지 않음)
    public void SetClearPixel(int x, int y)
    {
        _texture2D.SetPixel(x, y, Color.clear);
    }

    // 텍스쳐 전체를 투명색으로 변경
    public void AllClearTexture()
    {
        for (int y = 0; y < MaxCellCount; y++)
        {
            for (int x = 0; x < MaxCellCount; x++)
            {
                _texture2D.SetPixel(x, y, Color.clear);
            }
        }

        TextureApply();
    }

    // 텍스쳐에 들어있는 색을 전부 그림
    public void AllColorTexture()
    {
        for (int y = 0; y < MaxCellCount; y++)
        {
            for (int x = 0; x < MaxCellCount; x++)
            {
                _texture2D.SetPixel(x, y, _colors[y, x]);
            }
        }

        TextureApply();
    }

    // 텍스쳐의 x,y 위치의 색상이 정답 색상인지 체크해주는 함수, 정답이면 true
    public bool IsColorPixel(int x, int y)
    {
        // A cell belongs to the answer whenever its source colour has nonzero alpha.
        if (_colors[y, x].a == 0) return false;
        else return true;
    }

    public bool OverlapPoint(Vector2 touchPos)
    {
        return _mapArea.OverlapPoint(_mainCam.ScreenToWorldPoint(touchPos));
    }

    /// <summary>
    /// Rejects only touches left of or above the map area; touches right of or below it still pass.
    /// </summary>
    public bool UseTouchCheck(Vector2 touchPos)
    {
        var wPos = _mainCam.ScreenToWorldPoint(touchPos);

        // 힌트 유추 x의 최소값보다 왼쪽이다.
        if (wPos.x < _mapArea.bounds.min.x)
            return false;

        // 힌트 유추 y의 최대값보다 위쪽이다.
        if (wPos.y > _mapArea.bounds.max.y)
            return false;

        return true;
    }

    // 내가 누른 지점을 해당하는 셀 위치로 반환해주는 함수
    public Vector2Int PointToCellIndex(Vector2 screenPos)
    {
        Vector2 touchPos = _mainCam.ScreenToWorldPoint(screenPos);
        // touchPos - (맵 왼쪽 아래 위치) = 왼쪽 아래 위치가 0,0으로 치환된 원점 기준 상대적인 위치
        var relTouchPos = touchPos - GetLeftBottonPos();
        //셀 하나의 길이로 나눠준 값을 int로 반환(내림)하면 0~n의 인덱스 값을 가진 셀 위치가 나온다.
        //배열에 들어가는 인덱스의 최대치는(가로 최대 셀 갯수 - 1) 나온 값을 최대~최소값으로 조절한 이유는 범위를 벗어난 위치 값이 나올 수 있으므로 이를 보정해준다
        var retVec = Vector2Int.FloorToInt(relTouchPos / (CellSize * ZoomController.CurScale));
        // Clamped, so a touch outside the grid maps to the nearest edge cell instead of an
        // out-of-range index.
        retVec.Clamp(Vector2Int.zero, Vector2Int.one * (MaxCellCount - 1));

        return retVec;
    }

    // 맵의 왼쪽 아래 위치를 반환하는 메서드
    public Vector2 GetLeftBottonPos()
    {
        return transform.position + (Vector3)(_localLeftBottomPos * ZoomController.CurScale);
    }


    public Vector2 GetLeftTopPos()
    {
        var botPos = GetLeftBottonPos();

        return new Vector2(botPos.x, botPos.y + MapSize * ZoomController.CurScale);
    }

    //x, y 위치의 셀의 지역적인 위치
    public Vector2 GetCellPos(int x, int y)
    {
        // Local and unscaled, unlike GetLeftBottonPos, which is in world space and already zoomed.
        return _localLeftBottomPos + new Vector2(x, y) * CellSize;
    }

    // 텍스쳐 Apply 호출
    public void TextureApply()
    {
        // SetPixel calls are not shown until this upload runs, so callers batch their changes
        // before calling it.
        _texture2D.Apply();
    }

    public Bounds GetBounds()
    {
        return _mapArea.bounds;
    }
}

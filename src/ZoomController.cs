/*
 * Pinch-zooms and pans _target from touch input. The scale stays between minScale and maxScale,
 * and the local position stays inside a square that widens as the scale grows. OnChangedScale and
 * OnMove are raised after scale or position changes. Control returns to idle once no touches
 * remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZoomController : Controller
{
    private const float MAP_SIZE = 480;
    [SerializeField] Transform _target;
    [SerializeField] private float minScale = 1;
    [SerializeField] private float maxScale = 2;

    [SerializeField] private MapController mapController;

    [SerializeField] float moveSpeed;

    Touch[] _touches;

    /// <summary>
    /// Static, so the value outlives this object and is shared by all instances; it starts at 1.
    /// </summary>
    private static float curScale = 1;
    public static float CurScale { get => curScale; private set => curScale = value; }

    public Vector2 MinMoveableArea { get; private set; }

    public Vector2 MaxMoveableArea { get; private set; }

    [SerializeField] float zoomPower = 0.002f;

    public System.Action<float> OnChangedScale;
    public System.Action OnMove;

    public override void ControlUpdate()
    {
        // Two or more touches zoom and then also pan by the first touch; a single touch only pans.
        _touches = Input.touches;
        //줌 대상이 터치 중일 때
        if (_touches.Length > 1)
        {
            Zoom();
        }

        if (_touches.Length > 0)
        {
            Move();
        }
        else
        {
            OffControl();
            mapController.ChangeControllState(MapController.ControllState.None);
        }
    }

    public override void OnControl()
    {
        
    }

    public override void OffControl()
    {
        
    }

    private void Zoom()
    {
        // Previous positions are rebuilt from deltaPosition. A spacing change from 100 to 150
        // pixels with zoomPower 0.002 adds 0.1 to the scale.
        Vector3 prevPos0 = _touches[0].position - _touches[0].deltaPosition;
        Vector3 prevPos1 = _touches[1].position - _touches[1].deltaPosition;

        Vector3 curPos = _touches[0].position - _touches[1].position;
        Vector3 prePos = prevPos0 - prevPos1;

        float distanceChange = curPos.magnitude - prePos.magnitude;


        //스케일값
        float nextScale = Mathf.Clamp(_target.localScale.x + distanceChange * zoomPower, minScale, maxScale);
        // The scale is uniform and is read back from x alone.
        _target.localScale = Vector3.one * nextScale;
        curScale = nextScale;

        //실제 맵이 움직일 수 있는 범위
        UpdateMoveableArea();



        // The target moves along the line from the first finger toward it by the spacing change
        // times moveSpeed: spreading pushes it away from the finger, pinching pulls it closer.
        Vector3 moveDir = -((Vector2)Camera.main.ScreenToWorldPoint(_touches[0].position) - (Vector2)_target.position).normalized;
        _target.Translate(moveDir * distanceChange * moveSpeed);
        ClampPos();

        OnChangedScale?.Invoke(curScale);
        OnMove?.Invoke();
    }

    private void Move()
    {
        if (_touches[0].phase == TouchPhase.Moved)
        {
            // Panning follows the first touch's pixel delta times moveSpeed, and only on frames
            // where that touch moved.
            _target.position += (Vector3)_touches[0].deltaPosition * moveSpeed;
            ClampPos();
            OnMove?.Invoke();
        }
    }

    void UpdateMoveableArea()
    {
        // The area grows with scale above the minimum. Scale 1.5 with minScale 1 gives
        // ±(480×0.5×0.5) = ±120, and at minScale it is 0, which pins the target to the origin.
        float curAddScale = curScale - minScale;
        float maxArea = MAP_SIZE * 0.5f * curAddScale;

        MinMoveableArea = new Vector2(-maxArea, -maxArea);
        MaxMoveableArea = new Vector2(maxArea, maxArea);
    }

    /// <summary>
    /// Eases the scale to minScale over 0.2 s, one step per frame, reclamping each step. Lerp
    /// clamps t at 1, so the last step lands exactly on minScale with the target centred.
    /// </summary>
    public IEnumerator ChangeBasicZoomSize()
    {
        float timer = 0;
        float lerpTime = 0.2f;
        Vector3 firstScale = _target.localScale;

        while (timer < lerpTime)
        {
            timer += Time.deltaTime;
            _target.localScale = Vector3.Lerp(firstScale, Vector3.one * minScale, timer / lerpTime);
            CurScale = _target.localScale.x;
            UpdateMoveableArea();
            ClampPos();
            OnChangedScale?.Invoke(CurScale);
            OnMove?.Invoke();
            yield return null;
        }
    }

    void ClampPos()
    {
        Vector2 clampedPos;
        clampedPos.x = Mathf.Clamp(_target.localPosition.x, MinMoveableArea.x, MaxMoveableArea.x);
        clampedPos.y = Mathf.Clamp(_target.localPosition.y, MinMoveableArea.y, MaxMoveableArea.y);

        // Assigning a Vector2 sets the local z to 0.
        _target.localPosition = clampedPos;
    }

    /// <summary>
    /// Shifts the target in world space and then clamps in local space, so a slide stops at the
    /// edge of the movable area.
    /// </summary>
    public void MoveSlide(Vector2 _plusPos)
    {
        _target.position += (Vector3)_plusPos;
        ClampPos();
        OnMove?.Invoke();
    }
}

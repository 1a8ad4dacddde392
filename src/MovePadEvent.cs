using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 이동패드에 이벤트를 부여하는 클래스
/// </summary>
public class MovePadEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] private PadController controller; //이동패드 컨트롤러 컴포넌트 참조 변수
    [SerializeField] private SpriteSwap spriteSwap; //스프라이트 교체 컴포넌트 참조 변수
    [SerializeField] private PadController.PadDir dir; //이동패드의 방향이 담긴 변수


    //이동패드가 터치되면 이동패드 버튼 터치 함수 호출
    public void OnPointerDown(PointerEventData eventData)
    {
        // The SpriteSwap is passed along so the controller can change this button's look while it
        // is held.
        controller.PadButtonDown(dir, spriteSwap);
    }

    //이동패드에 터치를 땠다면 이동패드 버튼 터치로직 중단 함수 호출
    public void OnPointerUp(PointerEventData eventData)
    {
        controller.PadButtonUp(dir);
    }
}

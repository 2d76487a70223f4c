using UnityEngine;

public class TestMove : MonoBehaviour {
    public float Speed; //전체적으로 곱해지는 이동스피드
    public Vector2 nowPos; //닿는 위치를 Vector2로 변환 = 현재 좌표
    public Vector2 prePos; //닿는 위치를 Vector2로 변환
    public Vector3 movePos; //이동좌표값
    public float minx; //움직일 수 있는 최소x(왼쪽 끝)값
    public float maxx; //움직일 수 있는 최대x(오른쪽 끝)값
    public float miny; //움직일 수 있는 최소y값
    public float maxy; //움직일 수 있는 최대y값
    public GameObject Mo; //TheRoot

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        int fcount = Input.touchCount; //현재 드래그 중인 손가락의 개수
        if (fcount == 1) { //손가락이 한개일때만 동작 = 한개의 손가락으로 화면을 터치하여 드래그중인지 체크
            Touch ftouch = Input.GetTouch(0); //첫번째 손가락의 터치상태 가져옴
            if (ftouch.phase == TouchPhase.Began) { //첫번째 손가락이 닿은 시점
                prePos = ftouch.position - ftouch.deltaPosition; //닿은 위치값
            }
            else if (ftouch.phase == TouchPhase.Moved) { //손가락으로 화면을 꾹누르고 움직였을때 
                nowPos = ftouch.position - ftouch.deltaPosition; //현재 닿은 위치값
                movePos = (prePos - nowPos)*Speed; //닿은 위치값과 이동해서 가까워질 현재좌표값 차이 = 이동하는 과정에서의 손가락이 화면을 닿은 부분
                Mo.transform.Translate(movePos); //캐릭터 이동
                MoveLimit(); //캐릭터 이동제한
                prePos = ftouch.position - ftouch.deltaPosition; //닿는 위치값 갱신
            }
        }

    }

    private void MoveLimit() {//캐릭터 이동제한
        Vector2 pos; 
        pos.x = Mathf.Clamp(transform.position.x, minx, maxx); //지정된 수평 위치
        pos.y = Mathf.Clamp(transform.position.y, miny, maxy); //지정된 수직 위치
        transform.position = pos;
    }
}

// 메시지 박스에서 눌린 버튼. 확인 버튼은 박스 종류마다 부르는 이름이 다를 뿐 같은 버튼이다 (대기방은 0으로 확인한다).
public enum AcE_MESSAGE_BOX_CONFIRM_TYPE
{
	OK,
	CANCEL,
	YES = OK,
	CONFIRM = OK,
	ERROR_OK = OK,
	MBC_OK = OK,
	RIGHT = OK
}

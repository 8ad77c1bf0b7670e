// 메시지 박스에서 눌린 버튼. 일반 박스(OK, OK_CANCEL, YES_NO)의 확인은 부르는 이름이 달라도 같은 값이고 (대기방은 0으로 확인한다),
// 에러 박스의 확인(ERROR_OK)과 구매 재시도 박스의 확인(CONFIRM)은 따로 구분된다 (AcUIG_MessageBox.ConfirmType).
public enum AcE_MESSAGE_BOX_CONFIRM_TYPE
{
	OK,
	CANCEL,
	CONFIRM,
	ERROR_OK,
	YES = OK,
	MBC_OK = OK,
	RIGHT = OK
}

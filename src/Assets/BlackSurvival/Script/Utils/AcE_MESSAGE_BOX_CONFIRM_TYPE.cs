// 메시지 박스에서 눌린 버튼. 박스 종류마다 확인 버튼의 값이 다르다 (AcUIG_MessageBox.ConfirmType).
public enum AcE_MESSAGE_BOX_CONFIRM_TYPE
{
	OK,
	CANCEL,
	YES,
	CONFIRM,
	ERROR_OK,
	MBC_OK,
	RIGHT
}

/// <summary>
/// Scene kinds; OnPurchased checks LobbyScene before refreshing the goods bar.
/// </summary>
public enum AcE_GAMESCENE_TYPE
{
	StartScene,
	LobbyScene,
	Ingame,
	Observer,
	Story,
	AglaiaStory,
	PrologueTutorial
}

/*
 * Labels a radial-menu slot with its alert type's enum name.
 */
using UnityEngine;

public class SelectTeamAlertEntry : MonoBehaviour
{
	private void Awake()
	{
		this.desc.text = this.alertType.ToString();
	}
	
	public UILabel desc;
	
	public TeamAlertType alertType;
}

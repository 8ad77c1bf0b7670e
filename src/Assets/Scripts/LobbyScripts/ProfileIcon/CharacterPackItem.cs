/*
 * Shows a profile texture and a grade. SetGrade hides grade objects from index grade upward, so
 * grade 3 with five objects leaves indices 0 to 2 visible.
 */
using UnityEngine;

public class CharacterPackItem : MonoBehaviour 
{
    public UITexture	 profile_texture;
	public GameObject[] grade;

	public void init(Texture2D texture, int grade)
	{
		profile_texture.mainTexture = texture;
		SetGrade(grade);
	}

	/// <summary>
	/// 색 설정 등
	/// </summary>
	/// <param name="grade">Grade.</param>
	void SetGrade(int grade)
	{
		for(int i = grade; i < this.grade.Length; i++)
		{
			this.grade[i].SetActive(false);
		}
	}
}

/*
 * Plays one of four particle systems for a veteran grade: gray up to SEVEN, bronze up to NINE,
 * silver up to ELEVEN and gold above that, based on the enum's ordering. The systems are cleared
 * when the object is destroyed.
 */
using UnityEngine;
using BlackSurvival.Model;

public class MasteryEffect : MonoBehaviour
{
    public ParticleSystem bronze;
    public ParticleSystem silver;
    public ParticleSystem gold;
    public ParticleSystem gray;

    private void OnEnable()
    {
    }

    private void OnDestroy()
    {
        gray.Clear();
        bronze.Clear();
        silver.Clear();
        gold.Clear();
        gray.Clear();
    }

    public void PlayEffect(VeteranGrade grade)
    {
        if (grade <= VeteranGrade.SEVEN)
            gray.Play();
        else if (grade <= VeteranGrade.NINE)
            bronze.Play();
        else if (grade <= VeteranGrade.ELEVEN)
            silver.Play();
        else
            gold.Play();
    }

}

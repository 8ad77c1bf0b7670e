/*
 * Shows only the child named after the current language, or the child named English when no child
 * has that name, and hides every other child.
 */
using UnityEngine;

public class AcUILogoIcon : MonoBehaviour
{
    // ===========================================================
    // External methods
    // ===========================================================
    void Start()
    {
        Transform find = transform.Find(LocalizationDB.language.ToString());

        for (int j = 0; j < transform.childCount; j++)
        {
            GameObject child = transform.GetChild(j).gameObject;

            // && binds tighter than ||, so this reads (a match exists and the names are equal) or
            // (no match and the child is English).
            if (find && child.name == find.name || find == null && child.name == "English")
            {
                child.SetActive(true);
            }
            else
            {
                child.SetActive(false);
            }
        }
    }
}

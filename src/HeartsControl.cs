/*
 * Shows the first BloodNum of ten heart objects and hides the rest. hearts must hold at least ten
 * entries; BloodNum 3 shows indices 0–2.
 */
using UnityEngine;

public class HeartsControl : MonoBehaviour
{
    public GameObject[] hearts;

    void Reset(int BloodNum)
    {
        for (int i = 0; i < 10; i++)
        {
            if (i < BloodNum)
            {
                hearts[i].SetActiveRecursively(true);
            }
            else
            {
                hearts[i].SetActiveRecursively(false);
            }
        }
    }
}

/*
 * Lets UI events start tutorial step 1 or advance the tutorial order on the assigned Level_logic.
 */
using UnityEngine;

public class Tutorial_sort : MonoBehaviour
{
    public Level_logic ll;

    public void Sort()
    {
        StartCoroutine(ll.Tutorial(1));
    }

    public void Tutorial_Order()
    {
        ll.Tutorial_Order();
    }
}

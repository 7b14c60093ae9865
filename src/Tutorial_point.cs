using UnityEngine;

public class Tutorial_point : MonoBehaviour
{
    public GameObject child;
    private bool armed = true;

    public void Rearm()
    {
        armed = true;
    }

    /// <summary>
    /// Fires once until Rearm is called. Level 1 advances the order, level 2 runs tutorial step 3,
    /// and other levels only disarm the trigger.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (armed)
        {
            Level_logic ll = GameObject.Find("Level_logic").GetComponent<Level_logic>();
            if (ll.level == 1)
            {
                ll.Tutorial_Order();
            }
            else if (ll.level == 2)
            {
                StartCoroutine(ll.Tutorial(3));
            }

            armed = false;
        }
    }
}

using UnityEngine;

/// <summary>
/// The wider trigger in which a unit notices foes; raises Enter and Exit like AttackRange.
/// </summary>
public class AttackSensor : AttackRange {
}

using UnityEngine;

/// <summary>
/// The menu's enemy gallery object. UIControl keeps a reference but uses no member of it.
/// </summary>
public class EnemyManager : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// The power-upgrade screen. The menu only shows and hides it; no caller uses a member of it.
/// </summary>
public class UpgradePanel : MonoBehaviour
{
}

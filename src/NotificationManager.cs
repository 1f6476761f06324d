using UnityEngine;

/// <summary>
/// Holds the place of the notifications service on the GameRoot; nothing calls it.
/// </summary>
public class NotificationManager : MonoBehaviour
{
}

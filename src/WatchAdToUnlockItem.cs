/*
 * Keeps the text for when no video is available in one static field.
 */
using UnityEngine;

public class WatchAdToUnlockItem : MonoBehaviour
{
    public static string noAdsAvailable = "No video available now, please try again later.";
}

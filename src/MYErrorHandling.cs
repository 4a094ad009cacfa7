/*
 * Reports an error only by writing it to the Unity log.
 */
using UnityEngine;

public static class MYErrorHandling
{
    public static void HandleError(string Pmessage)
    {
        Debug.Log("MYErrorHandling.HandleError() -> " + Pmessage);
    }
}

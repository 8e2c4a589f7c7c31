// Stand-in for the F.O.X SDK's Unity component (FoxPlugin), written for this repository from the SDK's call:
// sendConversion prints what it got.
using System;
using UnityEngine;

public class FoxPlugin : MonoBehaviour
{
    public static void sendConversion(string url, string idfa)
    {
        Console.WriteLine("[FoxPlugin] sendConversion url=" + url + " idfa=" + idfa);
    }
}

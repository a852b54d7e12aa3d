// Stand-in for the OpenIAB billing plug-in. It answers unpaid: each request is recorded and
// nothing is granted. Nothing here marks a purchase paid.
using System.Collections.Generic;
using UnityEngine;

public class OpenIAB
{
    public static readonly OpenIAB Instance = new OpenIAB();
    public readonly List<string> Requests = new List<string>();

    public void BuySku(string sku)
    {
        Requests.Add(sku);
        Debug.Log("OpenIAB: " + sku + " not paid");
    }
}

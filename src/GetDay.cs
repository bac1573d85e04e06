/*
 * Formats the current local date as year, month and day with Chinese unit suffixes.
 */
using System;
using UnityEngine;

public class GetDay : MonoBehaviour
{
    public static string GetDicDay()
    {
        return DateTime.Now.ToString("yyyy年MM月dd日");
    }
}

/*
 * Holds the fields of a world-clock time response. Being [Serializable], Unity's serializers can
 * fill its public fields.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using UnityEngine.UI;

[Serializable]
public class WorldClock
{
    public string currentDateTime;
    public string utcOffset;
    public string dayOfTheWeek;
    public string timeZoneName;
    public long currentFileTime;
    public string ordinalDate;
    public string serviceResponse;
}

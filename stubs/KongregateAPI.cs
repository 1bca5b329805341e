// Stand-in for Kongregate's stats API: the portal's stats server can't be had here, so each
// submission is kept (the last value of each stat) and printed, and sent nowhere.
using System.Collections.Generic;
using UnityEngine;

public class KongregateAPI
{
    public static readonly Dictionary<string, int> stats = new Dictionary<string, int>();

    public static KongregateAPI Create() => new KongregateAPI();

    public void SubmitStats(string statName, int value)
    {
        stats[statName] = value;
        Engine.Say($"kongregate: {statName}= {value}");
    }
}

using UnityEngine;

public delegate void AIEventHandler( AIEventArgs args );

/// <summary>
/// Listeners are told when a target's health or position should be read again.
/// </summary>
public static class AIEnemyEvents
{
    public static AIEventHandler onRefreshTargetList;
}

public class AIEventArgs
{
    public string name;
    public float health;
    public Vector3 position;
    public Quaternion rotation;
    public string tag;
}

using UnityEngine;

/// <summary>
/// The timed-task scheduler. Nothing queues a task yet, so starting it only reports it.
/// </summary>
public class TimeTaskManager
{
    public void start()
    {
        Debug.Log("TimeTaskManager started");
    }
}

using System.Collections;

/// <summary>
/// A coroutine that is not tied to the object that made it: it runs on the hidden TaskManager
/// object, can be started later, waited for, and stopped from anywhere.
/// </summary>
public class Task
{
    public TaskState task;

    public bool Running
    {
        get { return task.Running; }
    }

    public Task(IEnumerator routine, bool autoStart = false)
    {
        task = new TaskState(routine);
        if (autoStart)
            task.Start();
    }

    public void Start()
    {
        task.Start();
    }

    public void Stop()
    {
        task.Stop();
    }
}
